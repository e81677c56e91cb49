/*
 * Decks live in PlayerPrefs under "Deck_{deck}_{slot}". LoadDeck records which deck it read, and
 * SaveDecks writes to that deck. A save therefore goes to the last deck loaded, or to deck 0
 * before any load.
 */
using UnityEngine;

namespace DanceContainer
{
    // 저장해 둔 춤 덱들 : 덱 버튼으로 불러온 덱 자리에 저장한다
    public class DeckContainer
    {
        private static readonly int deckLength = 10;
        private static int nowDeck = 0;

        public static void SaveDecks(int[] _deck)
        {
            for (int i = 0; i < _deck.Length; i++)
            {
                PlayerPrefs.SetInt("Deck_" + nowDeck + "_" + i, _deck[i]);
            }
            PlayerPrefs.Save();
        }

        // 빈 자리는 -1
        public static int[] LoadDeck(int _deckNum)
        {
            nowDeck = _deckNum;

            int[] deck = new int[deckLength];
            for (int i = 0; i < deckLength; i++)
            {
                deck[i] = PlayerPrefs.GetInt("Deck_" + nowDeck + "_" + i, -1);
            }
            return deck;
        }
    }
}
