/*
 * Passes each slot's dance number to its matching icon; the array passed in needs at least as many
 * entries as there are icons.
 */
using UnityEngine;
using UnityEngine.UI;
using DanceBattle;

namespace DanceChoice
{
    public class DanceChoicedList : MonoBehaviour
    {
        [SerializeField]
        DanceChoicedIcon[] danceChoicedIcons;
        
        public  void SetImage(int[] _index)
        {
            for (int i = 0; i < danceChoicedIcons.Length; i++)
            {
                danceChoicedIcons[i].SetImage(_index[i]);
            }
        }
    }
}
