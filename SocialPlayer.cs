/*
 * Holds one friend's data from a social platform chosen by friendType, along with the profile
 * picture stored as a PNG under the app's persistent data folder. Each platform has a path
 * property that builds a file name from a letter prefix and that platform's account id. A
 * has-property tests whether that file exists, and a photo property decodes the file into a
 * texture once and then caches it. HasPhoto, GetPhoto, GetSocialID and SetSocialID pick the
 * matching platform's members by friendType. The Update methods write or move PNGs into the folder
 * the path properties point to, so later photo reads find them.
 */
using System.IO;
using UnityEngine;

public class SocialPlayer
{

    #region
    public int HeadID { get; set; }
    #endregion
    /// <summary>
    /// Selects which platform's account id, path and texture the dispatch methods use; None and
    /// Tellaren have none of these.
    /// </summary>
    public FriendType friendType;
    public string faAccountId = string.Empty;
    public string gcAccountId = string.Empty;
    public string ttAccountId = string.Empty;
    public string playerId;
    public long playerIdNum;
    public int userId;
    public string alias;
    public string lv;
    public int schoolLv;
    public int prestigeLv;
    public bool installed;
    public byte isAccessed;
    public int VipLv;
    public bool IsFriend = true;

    /// <summary>
    /// Textures cached by the photo getters; once one is set, its getter returns it without reading
    /// the file again.
    /// </summary>
    public Texture2D facebookTexture;
    public Texture2D gamecenterTexture;
    public Texture2D twitterTexture;

    private string _facebookProfilePhotoPath;
    private string _gamecenterProfilePhotoPath;
    private string _twitterProfilePhotoPath;
    public bool hasFacebookProfilePhoto
    {
        get { return File.Exists(facebookProfilePhotoPath); }
    }
    public Texture2D facebookProfilePhoto
    {
        get
        {
            // Existence is checked before the cache on every call, so once the file is removed
            // this returns null even though a texture is cached.
            if (!hasFacebookProfilePhoto)
            {
                return null;
            }
            if (facebookTexture == null)
            {
                try
                {
                    Debug.Log("start read file..");
                    var bytes = File.ReadAllBytes(facebookProfilePhotoPath);
                    Debug.Log("bytes readed..");
                    // The 256x256 size is only a starting size; LoadImage resizes the texture to
                    // the decoded image.
                    facebookTexture = new Texture2D(256, 256, TextureFormat.ARGB32, false);
                    Debug.Log("new texture..");
                    // On a failed decode this call returns null, but facebookTexture keeps the new
                    // texture, so the next call skips loading and returns it.
                    if (!facebookTexture.LoadImage(bytes))
                    {
                        return null;
                    }
                    Debug.Log("texture loaded..");
                }
                catch (System.Exception ex)
                {
                    // Exceptions are logged and swallowed; the getter then returns whatever
                    // facebookTexture holds, which is null if reading the file threw before a
                    // texture was created.
                    Debug.Log("facebookProfilePhoto exception:" + ex.StackTrace);
                }
            }
            return facebookTexture;
        }
    }
    public string facebookProfilePhotoPath
    {
        get
        {
            // Recomputed on every read, so changing faAccountId changes the file; for example, id
            // 123 gives persistentDataPath/Documents/F123.png.
            _facebookProfilePhotoPath = Path.Combine(Application.persistentDataPath + "/Documents", string.Format("F{0}.png", faAccountId));
            return _facebookProfilePhotoPath;
        }
    }

    public bool hasGameCenterProfilePhoto
    {
        get { return File.Exists(gamecenterProfilePhotoPath); }
    }
    public Texture2D gameCenterProfilePhoto
    {
        get
        {
            if (!hasGameCenterProfilePhoto)
            {
                return null;
            }

            if (gamecenterTexture == null)
            {
                try
                {
                    Debug.Log("start read file..");
                    var bytes = File.ReadAllBytes(gamecenterProfilePhotoPath);
                    Debug.Log("bytes readed..");
                    gamecenterTexture = new Texture2D(256, 256, TextureFormat.ARGB32, false);
                    Debug.Log("new texture..");
                    // The result is kept in ret so that the "texture loaded" log runs whether or
                    // not decoding succeeded.
                    bool ret = gamecenterTexture.LoadImage(bytes);
                    Debug.Log("texture loaded..");
                    if (!ret)
                    {
                        Debug.Log("load image failed. texture is null.");
                        // The field still holds the texture that failed to decode, so the next
                        // call returns it instead of retrying.
                        return null;
                    }
                    Debug.Log("social gc player load image succ.. " + this.gcAccountId);
                }
                catch (System.Exception ex)
                {
                    Debug.Log("gameCenterProfilePhoto exception:" + ex.StackTrace);
                }
            }
            return gamecenterTexture;
        }
    }
    public string gamecenterProfilePhotoPath
    {
        get
        {
            // The G prefix keeps Game Center pictures apart from Facebook (F) and Twitter (T)
            // pictures for the same id.
            _gamecenterProfilePhotoPath = Path.Combine(Application.persistentDataPath + "/Documents", string.Format("G{0}.png", gcAccountId));
            return _gamecenterProfilePhotoPath;
        }
    }

    public bool hasTwitterProfilePhoto
    {
        get { return File.Exists(twitterProfilePhotoPath); }
    }
    public Texture2D twitterProfilePhoto
    {
        get
        {
            if (!hasTwitterProfilePhoto)
            {
                return null;
            }
            if (twitterTexture == null)
            {
                try
                {
                    Debug.Log("start read file..");
                    var bytes = File.ReadAllBytes(twitterProfilePhotoPath);
                    Debug.Log("bytes readed..");
                    twitterTexture = new Texture2D(256, 256, TextureFormat.ARGB32, false);
                    Debug.Log("new texture..");
                    if (!twitterTexture.LoadImage(bytes))
                    {
                        // As with the other platforms, twitterTexture keeps the texture that
                        // failed to decode, and later calls return it.
                        return null;
                    }
                    Debug.Log("texture loaded..");
                }
                catch (System.Exception ex)
                {
                    Debug.Log("twitterProfilePhoto exception:" + ex.StackTrace);
                }
            }
            return twitterTexture;
        }
    }
    public string twitterProfilePhotoPath
    {
        get
        {
            // Example: ttAccountId 55 resolves to persistentDataPath/Documents/T55.png.
            _twitterProfilePhotoPath = Path.Combine(Application.persistentDataPath + "/Documents", string.Format("T{0}.png", ttAccountId));
            return _twitterProfilePhotoPath;
        }
    }

    public bool HasPhoto()
    {
        // Any friendType not handled below falls to the else branch, which logs the value and an
        // error and reports no photo.
        if (this.friendType == FriendType.None || this.friendType == FriendType.Tellaren)
            return false;
        if (this.friendType == FriendType.GameCenter)
            return hasGameCenterProfilePhoto;
        else if (this.friendType == FriendType.Facebook)
            return hasFacebookProfilePhoto;
        else if (this.friendType == FriendType.Twitter)
            return hasTwitterProfilePhoto;
        else
        {
            Debug.Log(this.friendType);
            Debug.LogError("friendType wrong.");
            return false;
        }
    }

    /// <summary>
    /// The first call for a platform may read and decode the file; later calls return the cached
    /// texture while the file still exists.
    /// </summary>
    public Texture2D GetPhoto()
    {
        if (this.friendType == FriendType.None || this.friendType == FriendType.Tellaren)
            return null;
        if (this.friendType == FriendType.GameCenter)
            return this.gameCenterProfilePhoto;
        else if (this.friendType == FriendType.Facebook)
            return this.facebookProfilePhoto;
        else if (this.friendType == FriendType.Twitter)
            return this.twitterProfilePhoto;
        else
        {
            Debug.LogError("friendType wrong.");
            return null;
        }
    }

    public string GetSocialID()
    {
        if (this.friendType == FriendType.None || this.friendType == FriendType.Tellaren)
            return string.Empty;
        if (this.friendType == FriendType.GameCenter)
            return this.gcAccountId;
        else if (this.friendType == FriendType.Facebook)
            return this.faAccountId;
        else if (this.friendType == FriendType.Twitter)
            return this.ttAccountId;
        else
        {
            Debug.LogError("friendType wrong.");
            return string.Empty;
        }
    }

    /// <summary>
    /// Writes to the account id of the current friendType, so friendType must be set before calling
    /// this.
    /// </summary>
    public void SetSocialID(string ID)
    {
        if (this.friendType == FriendType.None || this.friendType == FriendType.Tellaren)
            return;
        if (this.friendType == FriendType.GameCenter)
            this.gcAccountId = ID;
        else if (this.friendType == FriendType.Facebook)
            this.faAccountId = ID;
        else if (this.friendType == FriendType.Twitter)
            this.ttAccountId = ID;
        else
            Debug.LogError("SetSocialID friendType wrong." + friendType);
    }

    /// <summary>
    /// Uses the given type rather than the friendType field, and leaves that field unchanged.
    /// </summary>
    public void SetSocialID(FriendType friendType, string ID)
    {
        if (friendType == FriendType.None || friendType == FriendType.Tellaren)
            return;
        if (friendType == FriendType.GameCenter)
            this.gcAccountId = ID;
        else if (friendType == FriendType.Facebook)
            this.faAccountId = ID;
        else if (friendType == FriendType.Twitter)
            this.ttAccountId = ID;
        else
            Debug.LogError("SetSocialID friendType wrong." + friendType);
    }

    public static void Fake(SocialPlayer player)
    {
        player.friendType = FriendType.GameCenter;
        // Random.Range with int arguments excludes the maximum, so the id is a number from 0 to
        // 99.
        player.SetSocialID(UnityEngine.Random.Range(0, 100).ToString());
    }

    #region GameCenterUpdate
    /// <summary>
    /// Moves a Game Center picture saved directly in persistentDataPath into the Documents
    /// subfolder, where gamecenterProfilePhotoPath looks. A cached gamecenterTexture is not reset.
    /// </summary>
    public void UpdateGCHead()
    {
        string rawPath = Path.Combine(Application.persistentDataPath, string.Format("G{0}.png", gcAccountId));
        string fixPath = Path.Combine(Application.persistentDataPath + "/" + "Documents", string.Format("G{0}.png", gcAccountId));
        if (File.Exists(fixPath))
        {
            // File.Move throws when the destination exists, so an older copy is deleted first; if
            // there is no source file, this still leaves no picture at all.
            File.Delete(fixPath);
        }
        if (File.Exists(rawPath))
        {
            File.Move(rawPath, fixPath);
        }
    }

    /// <summary>
    /// Overwrites the Facebook PNG; a null portrait leaves the existing file as it is.
    /// facebookTexture is not cleared, so facebookProfilePhoto keeps returning the previously
    /// loaded texture.
    /// </summary>
    public void UpdateFBHead(Texture2D portrait)
    {
        if (portrait != null)
        {
            #region
            var bytes = portrait.EncodeToPNG();
            File.WriteAllBytes(facebookProfilePhotoPath, bytes);
            #endregion
        }
    }

    /// <summary>
    /// Saves the portrait as the Twitter PNG in the same way; a cached twitterTexture is not
    /// refreshed.
    /// </summary>
    public void UpdateTTHead(Texture2D portrait)
    {
        if (portrait != null)
        {
            #region
            var bytes = portrait.EncodeToPNG();
            File.WriteAllBytes(twitterProfilePhotoPath, bytes);
            #endregion
        }
    }
    #endregion
}
