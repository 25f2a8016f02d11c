/*
 * Builds a centered row of item buttons for the battle, one per listed item id that the user owns
 * with a count above zero. Ids come from GlobalData in BOSS_FINAL mode and from the user state
 * otherwise. Reposition recenters the row from the child count, and GetRemainedItemArray reads
 * back the item ids of the buttons still present.
 */
using System.Collections.Generic;
using UnityEngine;


public class StateItem : MonoBehaviour
{
    public GameObject ItemTemplete;
    public UIGrid ItemsGrid;

    public void Init()
    {
        //得到背包数据
        while (this.ItemsGrid.transform.childCount > 0)
        {
            // DestroyImmediate is needed here: plain Destroy waits until the end of the frame, so
            // childCount would not drop and this loop would not end.
            GameObject.DestroyImmediate(this.ItemsGrid.transform.GetChild(0).gameObject);
        }
        
        short[] itemIDArray = null;
        if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.BOSS_FINAL)
        {
            itemIDArray = GlobalData.GetInstance().ItemArray;
        }
        else
        {
            itemIDArray = GameApp.GetInstance().GetUserState().GetBattleItemIDs();
        }

        Dictionary<int, Item> items = GameApp.GetInstance().GetUserState().GetItems();
        if (itemIDArray != null)
        {
            foreach (short itemID in itemIDArray)
            {
                if (items.ContainsKey(itemID))
                {
                    Item item = items[itemID];
                    // Ids missing from the dictionary and owned items with a count of zero get no
                    // button.
                    if (item.GetCount() > 0)
                    {
                        GameObject itemButtonObject = GameObject.Instantiate(ItemTemplete) as GameObject;
                        itemButtonObject.transform.parent = this.ItemsGrid.transform;
                        itemButtonObject.transform.localPosition = Vector3.zero;
                        itemButtonObject.transform.localRotation = Quaternion.identity;
                        itemButtonObject.transform.localScale = Vector3.one;
                        ItemButton itemButton = itemButtonObject.GetComponent<ItemButton>();
                        itemButton.Init(item.GetItemID(), this);
                    }
                }
            }
        }

        this.Reposition();
    }

    public void Reposition()
    {
        // Shifts the grid left by half the span between the first and last cell to center the row:
        // 4 children with cellWidth 100 give a span of 300 and an x of -150.
        float width = (this.ItemsGrid.transform.childCount-1) * this.ItemsGrid.cellWidth;
        Vector3 v = this.ItemsGrid.transform.localPosition;
        this.ItemsGrid.transform.localPosition = new Vector3(-1*width/2.0f, v.y ,v.z);
        this.ItemsGrid.Reposition();
    }    

	// Use this for initialization
	void Start () {
        this.Init();
	}
	
	void OnClick(){
	}

	// Update is called once per frame
	void Update () {
	
	}

    public short[] GetRemainedItemArray()
    {
        // One slot per child, in order; a child without an ItemButton leaves its slot at 0.
        short[] ItemArray = new short[this.ItemsGrid.transform.childCount];
        for(int i=0;i<this.ItemsGrid.transform.childCount;i++)
        {
            ItemButton itemButton = this.ItemsGrid.transform.GetChild(i).gameObject.GetComponent<ItemButton>();

            if (null != itemButton)
            {
                ItemArray[i] = (short)itemButton.ItemID;
            }

        }
        return ItemArray;
    }

}
