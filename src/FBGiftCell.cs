/*
 * Shows one received gift request. Populate stores the request and the accept and delete
 * callbacks, then fills in the sender text and picture. Start subscribes the two buttons, and a
 * click hands the cell itself back to the matching callback. Dispose, also run from OnDestroy,
 * clears the callbacks and request and unsubscribes, after which clicks do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Engine;
using UnityEngine;

public class FBGiftCell : MonoBehaviour
{    
    public tk2dSprite Image;
    public tk2dTextMesh Name;
    public tk2dUIItem AcceptButton;
    public tk2dUIItem DeleteButton;
    
    public FBRequest Request
    {
        get;
        private set;
    }

    private Action<FBGiftCell> OnAccept;
    private Action<FBGiftCell> OnDelete;

    void Start()
    {
        if (this.AcceptButton != null)
            AcceptButton.OnClick += AcceptButton_OnClick;

        if (this.DeleteButton != null)
            DeleteButton.OnClick += DeleteButton_OnClick;
    }

    public void Populate(FBRequest request, FBUser friend, Action<FBGiftCell> onAccept, Action<FBGiftCell> onDelete)
    {
        Request = request;
        OnAccept = onAccept;
        OnDelete = onDelete;

        // Uses generic sender wording when the friend is unknown, but the text is only written
        // when the request has a From value.
        string from = friend != null ? friend.FirstName : "A friend";
        if (Name != null && request.From != null)
            Name.text = from + " sent you a gift.";

        // Without a friend record no picture is loaded, and Image keeps whatever it already shows.
        if (friend != null)
        {
            StartCoroutine(LoadProfilePic(friend.ImageUrl, (texture) =>
            {
                if (texture == null)
                {
                    Debug.LogError("Bad texture from profile pic");
                    return;
                }

                var r = this.Image.gameObject.GetComponent<Renderer>();
                r.material.mainTexture = texture;

                var meshFilter = this.Image.gameObject.GetComponent<MeshFilter>();

                // Maps the first four vertices to the texture corners so the whole picture fills
                // the quad.
                var newUV = meshFilter.sharedMesh.uv;
                newUV[0] = new Vector2(0, 0);
                newUV[1] = new Vector2(1, 0);
                newUV[2] = new Vector2(0, 1);
                newUV[3] = new Vector2(1, 1);

                meshFilter.sharedMesh.uv = newUV;
            }));
        }
    }

    public void Dispose()
    {
        OnAccept = null;
        OnDelete = null;
        Request = null;

        if (this.AcceptButton != null)
            AcceptButton.OnClick -= AcceptButton_OnClick;

        if (this.DeleteButton != null)
            DeleteButton.OnClick -= DeleteButton_OnClick;
    }

    private void OnDestroy()
    {
        Dispose();
    }

    private void DeleteButton_OnClick()
    {
        if (OnDelete != null)
            OnDelete(this);
    }

    private void AcceptButton_OnClick()
    {
        if (OnAccept != null)
            OnAccept(this);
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
