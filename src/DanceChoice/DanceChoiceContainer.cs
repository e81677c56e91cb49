/*
 * Manages the player's pick of up to ten dances from scroll lists sorted by star grade. A static
 * ten-slot array holds the chosen dance numbers, with -1 marking an empty slot. A new pick fills
 * the first free slot, while a removal clears a slot and moves the remaining picks to the front.
 * Each change refreshes the chosen-icon list and the start button, which unlocks once the first
 * six slots are filled and then copies the picks into DanceChoiceControl.DanceList. Decks load
 * from PlayerPrefs on start or from a deck button event, and are saved before the scene changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DanceBattle;
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using DanceContainer;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DanceChoice
{
	public class DanceChoiceContainer : MonoBehaviour
	{
	    [SerializeField]DanceChoicedList danceChoicedList;

	    /// <summary>
	    /// One scroll per star grade: a dance with star s lives in element s - 1.
	    /// </summary>
	    [SerializeField] UI_FadeScroll[] uI_FadeScroll;

	    [SerializeField]
	    Button startButton;
        [SerializeField]
        Button homeButton;
        [SerializeField]
        Text startButtonText;
        LanguageTransText startTransText;

	    /// <summary>
	    /// 최소 갯수를 채워야 시작가능
	    /// </summary>
	    static readonly int minChoiceCount = 6;

	    /// <summary>
	    /// Because it is static, the selection outlives this component and is shared through
	    /// ChoiceDances.
	    /// </summary>
	    static int[] choiceDances = new int[10] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        /// <summary>
        /// Only SetDanceChoice writes this array, filling its first null slot.
        /// </summary>
        DanceChoiceButton[] danceChoicedButtons = new DanceChoiceButton[10];

		#region 춤 애니메이션
        // 춤 애니메이션 담을 곳
        [SerializeField]
        AnimationClip[] danceAnimationClips;

        #endregion
        ///<summary> 선택된 춤 접근자</summary>
        public static int[] ChoiceDances
		{
			get { return choiceDances; }
		}

		private void Start()
		{
			DeckButton.ClickDeckButtonEvent += LoadDeckContainer;
		    // LoadDeck is called by name after a 0.01 second delay, so renaming that method
		    // silently breaks this call.
		    Invoke("LoadDeck", 0.01f);
		}
		private void OnDestroy()
		{
			// Unsubscribes from the static event so this container is no longer called after it is
			// destroyed.
			DeckButton.ClickDeckButtonEvent -= LoadDeckContainer;
		}
        public void Clear()
        {
            // Deselects each chosen dance's button in its star scroll before all ten slots are
            // reset.
            for (int i = 0; i < choiceDances.Length ; i++)
            {
                if (choiceDances[i] == -1) continue;
                DanceData danceData = DanceDataContainer.SearchDance(choiceDances[i]);
                for (int j = 0; j < uI_FadeScroll[danceData.star - 1].ScrollElement.Count ; j++)
                {
                    DanceChoiceButton danceButton = uI_FadeScroll[danceData.star - 1].GetScrollElement<DanceChoiceButton>(j);
                    if (danceButton.DanceNum == choiceDances[i]) danceButton.DeSelect();
                }
            }
            // A new array replaces the old one, so any reference taken earlier from ChoiceDances
            // keeps the old picks.
            choiceDances = new int[10] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
            danceChoicedList.SetImage(choiceDances);
            CheckButtonInteractice();
        }
		/// <summary>
		/// 춤 선택함수
		/// </summary>
		/// <param name="_star"> 
		/// 선택된 춤이 있는 스크롤의 별 등급
		/// </param>
		public void SetDanceChoice(int _star)
		{
            // The dance to add is the element GetScrollElement returns when called without an
            // index.
            DanceChoiceButton danceButton = uI_FadeScroll[_star - 1].GetScrollElement<DanceChoiceButton>();
		    int _value = danceButton.DanceNum;
            // Returns early if the dance turns up before the first -1. Otherwise the dance fills
            // the first -1 slot, and when all ten slots are full nothing is stored.
            for (int i = 0; i < choiceDances.Length; i++)
            {
                if (choiceDances[i] == _value) return;
                if (choiceDances[i] == -1)
                {
                    choiceDances[i] = _value;
                    danceButton.Select();
                    break;
                }
            }
            for (int i = 0; i < danceChoicedButtons.Length; i++)
            {
                if (danceChoicedButtons[i] == null)
                {
                    danceChoicedButtons[i] = danceButton;
                    break;
                }
            }

			// Logs the chosen dances up to the first empty slot.
			for (int i = 0; i < choiceDances.Length ; i++)
			{
			    if (choiceDances[i] == -1) break;
			    Debug.Log(choiceDances[i]);
			}
			Debug.Log("--------------");
			danceChoicedList.SetImage(choiceDances);
			CheckButtonInteractice();
		}
		/// <summary>
		/// 춤 선택 해제
		/// </summary>
		/// <param name="_index"></param>
		public void DeseclectDanceChoice(int _index)
		{
		    // The button is deselected first, while the slot still holds its dance number.
		    DeselectDanceChoiceButtons(choiceDances[_index]);
			choiceDances[_index] = -1;
			// Moving picks to the front keeps them contiguous, which the six-slot check in
			// CheckButtonInteractice depends on.
			SortChoiceDances();
			CheckButtonInteractice();
			danceChoicedList.SetImage(choiceDances);
		}
        /// <summary>
        /// Works like DeseclectDanceChoice but finds the slot by dance number; only the first
        /// matching slot is cleared.
        /// </summary>
        public void DeselectDanceChoiceToButtonValue(int _buttonValue)
        {
            DeselectDanceChoiceButtons(_buttonValue);
            for (int i = 0; i < choiceDances.Length; i++)
            {
                if (choiceDances[i] == _buttonValue)
                {
                    choiceDances[i] = -1;
                    break;
                }
            }
            SortChoiceDances();
            CheckButtonInteractice();
            danceChoicedList.SetImage(choiceDances);
        }

        public void DeselectDanceChoiceButtons(int _buttonValue)
        {
            for (int i = 0; i < choiceDances.Length; i++)
            {
                // Finds the dance's star scroll and deselects every button there that carries this
                // dance number.
                DanceData danceData = DanceDataContainer.SearchDance(_buttonValue);
                for (int j = 0; j < uI_FadeScroll[danceData.star - 1].ScrollElement.Count; j++)
                {
                    DanceChoiceButton danceButton = uI_FadeScroll[danceData.star - 1].GetScrollElement<DanceChoiceButton>(j);
                    if (danceButton.DanceNum == _buttonValue) danceButton.DeSelect();
                }
            }
        }
		/// <summary>
		/// 춤 선택 선택한후 정렬
		/// </summary>
		public void SortChoiceDances()
		{
			// Moves each filled slot left past any run of -1 slots before it, keeping the order of
			// the picks. For example, {5, -1, -1, 7, ...} becomes {5, 7, -1, -1, ...}.
			for (int i = 1; i < choiceDances.Length; i++)
			{
				if(choiceDances[i-1] == -1 && choiceDances[i] != -1)
				{
					// 앞에 null값이 있을때
					int _temp = 0;
					for (int j = i; j > 0 && choiceDances[j-1] == -1; j--)
					{
						_temp = choiceDances[j-1];
						choiceDances[j-1] = choiceDances[j];
						choiceDances[j] = _temp;
					}
				}
			}
		}
		/// <summary>
		/// 춤 선택후 시작버튼 인터렉션 체크
		/// </summary>
		public void CheckButtonInteractice()
		{
			bool _Flag = true;
			// Only the first six slots are checked, so this holds only while picks are packed at
			// the front.
			for (int i = 0; i < minChoiceCount ; i++)
			{
			    if (choiceDances[i] == -1)
			    {
			        _Flag = false;
			        break;
			    }
			}
		    if (_Flag)
		    {
                // Korean and English texts for the start label are passed to LanguageTransText: a
                // confirm text when the deck is ready, and the six-dance requirement otherwise.
                startTransText = new LanguageTransText(startButtonText, string.Format("확인"), string.Format("Okay"));
            }
		    else
		    {
                startTransText = new LanguageTransText(startButtonText,
                    string.Format("춤을 6개 이상 장착해야\n춤배틀에 참가하실 수 있습니다!"),
                    string.Format("You must have at least six dances \nin place to participate in the dance battle!"));
            }
			startButton.interactable = _Flag;
			// A deck is copied into DanceChoiceControl.DanceList only when it is valid, and all
			// ten slots are copied, -1 entries included.
			if (_Flag)
			{
				for (int i = 0; i < choiceDances.Length ; i++)
				{
					DanceChoiceControl.DanceList[i] = choiceDances[i];
				}
			}
		}

		public void SaveDeckContainer()
		{
			DeckContainer.SaveDecks(choiceDances);
		}
		public void LoadDeckContainer(int[] _index)
		{
			Debug.Log("COMIT");
            // Clear runs first so the previous deck's buttons are deselected before the new deck
            // is marked.
            Clear();
            // Cloning means later edits here leave the caller's array unchanged.
            choiceDances = (int[])_index.Clone();
		    for (int i = 0; i < choiceDances.Length; i++)
		    {
                if (choiceDances[i] == -1) continue;
                DanceData danceData = DanceDataContainer.SearchDance(choiceDances[i]);
                for (int j = 0; j < uI_FadeScroll[danceData.star - 1].ScrollElement.Count; j++)
                {
                    DanceChoiceButton danceButton = uI_FadeScroll[danceData.star - 1].GetScrollElement<DanceChoiceButton>(j);
                    if (danceButton.DanceNum == choiceDances[i]) danceButton.Select();
                }
            }
            
		    Debug.Log("SETIMAGE");
            danceChoicedList.SetImage(choiceDances);
			CheckButtonInteractice();
		}

		/// <summary>
		/// 추출해냈던 춤 결과값을 저장함.
		/// </summary>
		public void SaveDeck()
		{
		    // Each slot is saved under its own key, DanceDeck_0 to DanceDeck_9, -1 included.
		    for (int i = 0; i < choiceDances.Length; i++)
		    {
		        PlayerPrefs.SetInt("DanceDeck_" + i, choiceDances[i]);
		    }
		    PlayerPrefs.Save();
		}
		/// <summary>
		/// 본게임 로드, 로드한 것을 선택된 춤에 선정.
		/// </summary>
		public void LoadDeck()
		{
		    for (int i = 0; i < choiceDances.Length; i++)
		    {
		        // A missing key reads as -1, so a first run starts with an empty deck.
		        choiceDances[i] = PlayerPrefs.GetInt("DanceDeck_" + i, -1);
                if (choiceDances[i] == -1) continue;
                DanceData danceData = DanceDataContainer.SearchDance(choiceDances[i]);
                for (int j = 0; j < uI_FadeScroll[danceData.star - 1].ScrollElement.Count; j++)
                {
                    DanceChoiceButton danceButton = uI_FadeScroll[danceData.star - 1].GetScrollElement<DanceChoiceButton>(j);
                    if (danceButton.DanceNum == choiceDances[i]) danceButton.Select();
                }
            }
		    danceChoicedList.SetImage(choiceDances);
			CheckButtonInteractice();
		}

		#region 춤 애니메이션 자동화
		/// <summary>
		/// 춤번호에 따른 애니메이션 클립을 가져오기
		/// </summary>
		public List<AnimationClip> GetAnimationClip(int _value)
		{
			List<AnimationClip> danceAnimationClipList = new List<AnimationClip>();
			// Builds a prefix of at least three digits plus an underscore; for example, 7 gives
			// 007_ and 42 gives 042_.
			StringBuilder danceValue = new StringBuilder(_value.ToString() + "_");
			if (_value < 10)
				danceValue.Insert(0, "00");
			else if (_value < 100)
				danceValue.Insert(0, "0");

			// Below 1000, the four-character prefix is checked against the first four characters
			// of each clip name. For four-digit numbers such as 1234_, the first five characters
			// are checked and clips are collected in reverse array order. Every clip name must be
			// long enough for Substring.
			if (_value < 1000)
			{
				for (int i = 0; i < danceAnimationClips.Length; i++)
				{
					if (danceAnimationClips[i].name.Substring(0, 4).Contains(danceValue.ToString()))
					{
						danceAnimationClipList.Add(danceAnimationClips[i]);
					}
				}
			}
			else
			{
				for (int i = danceAnimationClips.Length - 1; i >= 0; i--)
				{
					if (danceAnimationClips[i].name.Substring(0, 5).Contains(danceValue.ToString()))
					{
						danceAnimationClipList.Add(danceAnimationClips[i]);
					}
				}
			}
			return danceAnimationClipList;
		}
		#endregion


		/// <summary>
		/// 춤 데크 선택이 끝낫을때
		/// </summary>
		public void FinishChoiceDeck()
		{
		    // The deck is saved before the ad is shown and the scene changes.
		    SaveDeck();

            MoPubAdManager.Instance.ShowInterstitialAd();
			// 튜토리얼 처음 진행.
			if (ObscuredPrefs.GetBool("HadTutorial_1", false) == false)
			{
				// The flag is set and saved before the scene change, so the tutorial scene is
				// chosen only on the first finish.
				ObscuredPrefs.SetBool("HadTutorial_1", true);
				ObscuredPrefs.Save();
				SceneMove.SceneChange_s("TutorialMain_4");
			}
			else
				SceneMove.SceneChange_s("Main");
		}
	}
}
