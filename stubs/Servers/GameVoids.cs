// Stand-in game server's answers to the void requests sent over TCP: create, list, slots, upgrade and confirm, resolve, and the materials a stage gives. A chest bought in the store is never delivered.
using System.Linq;

public static class GameVoids
{
    const short CREATE = 60, GET_DATA = 61, ADD_SLOT = 62, CHECK_SERVER = 63, IAP_CHEST = 64, REWARD_AFTER_GAME = 65, RESOLVE = 66;
    const short UPGRADE = 67, UPGRADE_CONFIRM = 68, FIRST_BOSS = 69, RANDOM_DROP = 164, REWARD = 165;
    static int nextVoid = 1;

    public static bool Handle(GameClient c, GamePlayer p, short id, ServerBuffer body)
    {
        ServerBuffer ok = new ServerBuffer().Int(GameServer.SUCCESS), refused = new ServerBuffer().Int(GameServer.REFUSED);
        GamePlayer.GameVoid v;
        switch (id)
        {
            case CREATE:
                if (p.Voids.Count >= p.VoidSlots) { c.Send(id, refused); break; }
                v = new GamePlayer.GameVoid { Id = nextVoid++, Type = body.ReadByte() };
                p.Voids.Add(v);
                v.Write(ok);
                p.WriteMaterials(ok, false);
                c.Send(id, ok);
                break;
            case GET_DATA:
                ok.Short(p.Voids.Count);
                foreach (GamePlayer.GameVoid each in p.Voids) each.Write(ok);
                p.WriteMaterials(ok, true);
                c.Send(id, ok.Byte(p.VoidSlots));
                break;
            case ADD_SLOT:
                if (body.ReadByte() != p.VoidSlots + 1) { c.Send(id, refused); break; }
                c.Send(id, ok.Byte(++p.VoidSlots));
                break;
            case CHECK_SERVER: c.Send(id, ok); break;
            case IAP_CHEST: c.Send(id, refused); break;
            case FIRST_BOSS:
                Add(p, 1, 1);
                Add(p, 2, 1);
                c.Send(id, ok);
                break;
            case UPGRADE:
            case UPGRADE_CONFIRM:
            case RESOLVE:
                int voidId = body.ReadInt();
                v = p.Voids.FirstOrDefault(x => x.Id == voidId);
                if (v == null) { c.Send(id, refused); break; }
                short raised = (short)(5 * v.Level);
                if (id == UPGRADE)
                {
                    ok.Int(v.Id).Byte(2).Short(v.Attributes[0] + raised).Short(v.Attributes[1] + raised);
                    p.WriteMaterials(ok, false);
                }
                else if (id == UPGRADE_CONFIRM)
                {
                    v.Attributes = new short[] { (short)(v.Attributes[0] + raised), (short)(v.Attributes[1] + raised) };
                    v.Level++;
                    v.Write(ok);
                }
                else
                {
                    p.Voids.Remove(v);
                    Add(p, v.Type, v.Level);
                    ok.Int(v.Id);
                    p.WriteMaterials(ok, false);
                    ok.Byte(1).Short(v.Type).Short(v.Level);
                }
                c.Send(id, ok);
                break;
            case RANDOM_DROP:
                body.ReadInt();
                body.ReadByte();
                byte stage = body.ReadByte(), subStage = body.ReadByte();
                c.Send(id, ok.Byte(1).Short(subStage).Short(stage + 1).Byte(0));
                break;
            case REWARD_AFTER_GAME:
            case REWARD:
                body.ReadInt();
                body.ReadByte();
                short type = (short)(body.ReadByte() + 1);
                body.ReadByte();
                int count = body.ReadInt() / 10 + 1;
                if (!body.ReadBool()) count = 0;
                Add(p, type, count);
                ok.Short(count);
                for (int i = 0; i < count; i++) ok.Short(type);
                c.Send(REWARD, ok);
                break;
            default:
                return false;
        }
        return true;
    }

    static void Add(GamePlayer p, short type, int count)
    {
        short have;
        p.Materials.TryGetValue(type, out have);
        p.Materials[type] = (short)(have + count);
    }
}
