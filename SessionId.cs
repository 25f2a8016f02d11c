/*
 * Wraps an integer session number so that equality, hashing and text all follow that number alone;
 * two instances holding the same number count as equal and share one hash.
 */
using System;

public class SessionId
{
    private int _id;

    public SessionId(int id)
    {
        _id = id;
    }

    public int ID { get { return _id; } }

    override public bool Equals(System.Object obj)
    {
        if (obj != null)
        {
            SessionId sid = obj as SessionId;
            return (sid != null && _id == sid._id);
        }
        else if (this == null)
        {
            return true;
        }

        return false;
    }

    public override int GetHashCode()
    {
        return (_id);
    }

    public override string ToString()
    {
        return (_id.ToString());
    }
}
