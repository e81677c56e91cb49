/*
 * Builds the dance choice lists when the scene starts. It makes one button per owned dance and
 * puts it in the list for its star rating. It then resets each scroll to its start and shows the
 * placeholder for any star with no buttons.
 */
using UnityEngine;

namespace DanceChoice
{
    public class DanceChoiceButtonSpawner : MonoBehaviour
    {
        [SerializeField] DanceChoiceContainer danceChoiceContainer;
        [SerializeField] DanceChoiceButton originDanceChoiceButton;
        [SerializeField] Transform[] spawnContent;

        [SerializeField] UI_FadeScroll[] uI_FadeScroll;
        [SerializeField] GameObject[] notIndexs;

        private void Start()
        {
            Spawn();
        }

        public void Spawn()
        {
            DanceChoiceButton danceChoiceObject;
            DanceData[] dataTemp = DanceDataContainer.danceData.Items;
            // Counts buttons per star; with five slots, every listed dance's star must be 1 to 5.
            int[] indexTemp = new int[5];
            for(int i = 0; i < dataTemp.Length; i++)
            {
                if (dataTemp[i].num == 0)
                    continue;

                if (DanceBoughtData.GetHadDance(dataTemp[i].num))
                {
                    // Owned dances numbered above 3000 are not listed, and number 0 is skipped
                    // above.
                    if (dataTemp[i].num > 3000)
                        continue;

                    // A star of 3 goes to spawnContent[2], uI_FadeScroll[2] and indexTemp[2].
                    int index = dataTemp[i].star;
                    danceChoiceObject = Instantiate(originDanceChoiceButton, spawnContent[index - 1]);
                    indexTemp[index - 1]++;
                    danceChoiceObject.SetDanceChoiceContainer = danceChoiceContainer;
                    uI_FadeScroll[index - 1].ScrollElement.Add(danceChoiceObject.gameObject);
                    danceChoiceObject.DanceNum = dataTemp[i].num;
                }
            }

            for (int i = 0; i < uI_FadeScroll.Length; i++)
            {
                uI_FadeScroll[i].Scroll.horizontalScrollbar.value = 0;
            }

            for(int i = 0; i < indexTemp.Length; i++)
            {
                if(indexTemp[i] == 0)
                {
                    notIndexs[i].SetActive(true);
                }
            }
        }
    } 
}
