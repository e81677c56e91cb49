/*
 * On click, loads the deck stored under deckNum and passes it to any subscribers of the static
 * ClickDeckButtonEvent.
 */
using System;
using UnityEngine;
using DanceContainer;

// 덱 버튼 : 누르면 저장해 둔 덱을 불러온다
public class DeckButton : MonoBehaviour
{
    [SerializeField] private int deckNum;

    public static event Action<int[]> ClickDeckButtonEvent;

    public void ClickDeckButton()
    {
        int[] deck = DeckContainer.LoadDeck(deckNum);

        if (ClickDeckButtonEvent != null)
        {
            ClickDeckButtonEvent(deck);
        }
    }
}
