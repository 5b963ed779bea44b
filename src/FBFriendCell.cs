/*
 * Shows one friend in a list. Populate writes the name, starts a download of the profile picture
 * and keeps the user, and IsChecked reports the cell's checkbox, or false when none is wired.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Engine;
using UnityEngine;

public class FBFriendCell : MonoBehaviour
{
    public tk2dSprite Image;
    public tk2dTextMesh Name;
    public tk2dUIToggleButton Checkbox;
      
    public FBUser User
    {
        get;
        set;
    }

    void Start()
    {
    }


    public bool IsChecked()
    {
        if (Checkbox == null)
            return false;

        return Checkbox.IsOn;
    }

    public void Populate(FBUser user)
    {
        if (Name != null && !string.IsNullOrEmpty(user.Name))
            Name.text = user.Name;

        // The callback runs once the download ends, after User has been set below; a null texture
        // is logged and leaves the picture as it was.
        StartCoroutine(LoadProfilePic(user.ImageUrl, (texture) =>
        {
            if (texture == null)
            {
                Debug.LogError("Bad texture from profile pic");
                return;
            }

            var r = this.Image.gameObject.GetComponent<Renderer>();
            r.material.mainTexture = texture;
            
            var meshFilter = this.Image.gameObject.GetComponent<MeshFilter>();
            
            // Maps the first four vertices to the texture corners so the whole picture fills the
            // quad; this edits sharedMesh, which every renderer using that mesh shares.
            var newUV = meshFilter.sharedMesh.uv;
            newUV[0] = new Vector2(0, 0);
            newUV[1] = new Vector2(1, 0);
            newUV[2] = new Vector2(0, 1);
            newUV[3] = new Vector2(1, 1);

            meshFilter.sharedMesh.uv = newUV;
        }));

        User = user;
    }


    private IEnumerator LoadProfilePic(string url, Action<Texture2D> callback)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;

            // call callback
            if (callback != null)
                callback(www.texture);
        }
    }
}
