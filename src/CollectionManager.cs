/*
 * Shows collection progress for the local player. SetCollectionContent receives the Collection
 * entries from a protobuf message. It acts only when the client has a spawned local Player. For
 * each configured UI slot it totals the matching entries and writes "picked|total". The text is
 * grey by default and turns magenta when every item of that kind is collected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


using System;
using Google.Protobuf.Collections;
using Mirror;
using GameProtobuf;

public class CollectionManager : MonoBehaviour
{
    /// <summary>
    /// Pairs a numeric Collection.Types.Type value with the Text that displays its progress.
    /// </summary>
    [Serializable]
    public struct CollectionItem
    {
        public int kind;
        public Text displayText;
    }
    public CollectionItem[] collectionItems;

    private List<Collection> gameCollections = new List<Collection>();

    private Color32 greyColour = new Color32(50, 50, 50, 255);

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetCollectionContent(RepeatedField<Collection> collections)
    {
        Debug.Log("SetCollectionContent");

        // Returns without touching the UI when there is no connection or the player's identity has
        // not spawned yet.
        if (NetworkClient.connection == null || NetworkClient.connection.identity == null)
        {
            return;
        }
        Player player = NetworkClient.connection.identity.GetComponent<Player>();

        if (player == null)
        {
            return;
        }

        if (!player.isLocalPlayer)
        {
            return;
        }
        // i keeps pace with the foreach, so each write goes to the slot currently being processed.
        int i = 0;

        foreach (CollectionItem item in collectionItems)
        {
            // Every call first resets the colour to grey, so a slot that is no longer complete
            // loses its magenta.
            collectionItems[i].displayText.color = greyColour;

            int totalOfKind = 0;
            int pickedOfKind = 0;

            // Ordinary kinds take the total and amount of the matching entry, and the last match
            // wins. The Knowlegdecrypto slot instead sums its own entries and the Fakenews
            // entries: crypto 2 of 5 plus fakenews 1 of 3 shows "3|8".
            foreach (Collection collection in collections)
            {
                if ((int)collection.Type == item.kind && item.kind != (int)Collection.Types.Type.Knowlegdecrypto)
                {
                    totalOfKind = (int)collection.Total;
                    pickedOfKind = (int)collection.Ammount;
                    Debug.Log($"SetCollectionContent: {item.kind} {collection.Total}");
                }
                else if (item.kind == (int)Collection.Types.Type.Knowlegdecrypto)
                {
                    if (collection.Type == (ulong)Collection.Types.Type.Knowlegdecrypto || collection.Type == (ulong)Collection.Types.Type.Fakenews)
                    {
                        totalOfKind += (int)collection.Total;
                        pickedOfKind += (int)collection.Ammount;
                    }
                }
            }

            collectionItems[i].displayText.text = $"{pickedOfKind}|{totalOfKind}";
            // Requiring a non-zero total keeps a slot with no matching entries ("0|0") grey.
            if (pickedOfKind == totalOfKind && totalOfKind != 0)
            {
                collectionItems[i].displayText.color = Color.magenta;
            }
            i++;
        }
    }

}
