/*
 * Builds request 64 for buying a chest. The constructor maps the package type to a chest level and
 * copies the wished material ids. The body is the level, a count byte and one short per wished
 * material.
 */
using System.Collections.Generic;

using UnityEngine;

public class SwVoidIapChestRequest : Request {
    protected byte chestLevel;
    protected byte size;
    protected List<short> wishMaterialList;

    public SwVoidIapChestRequest(IapScript.IapPackageType type, List<short> _wishMaterialList) {
        requestID = 64;

        // Only the three chest types set a level. Any other package type leaves chestLevel at its
        // default of 0.
        switch (type) {
        case IapScript.IapPackageType.CopperChest: {
                chestLevel = 1;
                break;
            }
        case IapScript.IapPackageType.SilverChest: {
                chestLevel = 2;
                break;
            }

        case IapScript.IapPackageType.GoldChest: {
                chestLevel = 3;
                break;
            }
        }

        size = (byte)_wishMaterialList.Count;

        // This copy means later edits to the caller's list do not change what GetBody writes.
        wishMaterialList = new List<short>();
        for (int i = 0; i < _wishMaterialList.Count; ++i) {
            wishMaterialList.Add(_wishMaterialList[i]);
        }
    }

    public override BytesBuffer GetBody() {
        // The body is two header bytes plus two bytes per material. For example, three wishes give
        // 8 bytes.
        BytesBuffer body = new BytesBuffer(2 + size * 2);
        body.AddByte(chestLevel);
        body.AddByte(size);

        for (int i = 0; i < size; ++i) {
            body.AddShort(wishMaterialList[i]);
        }

        return body;
    }
}
