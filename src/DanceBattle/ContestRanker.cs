/*
 * Fills the gold, silver and bronze podium spots with rival costumes and names from enemy data,
 * and sets the win or lose dance loops. Set compares each rival's score with the player's best
 * score on that stage. Rivals who beat it keep their spot, and the first spot no rival beats is
 * given to the player: the dancer there is hidden and a fixed name is shown. Rivals below that
 * spot are moved down one place, so the lowest rival drops off. MeWin and MeLose then start the
 * dance loops for the player and the other dancers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DanceBattle
{
	public class ContestRanker : MonoBehaviour
	{
		[SerializeField]
		LepieDanceTest[] lepies;
		[SerializeField]
		LepieCostumeSpawner[] gold;
		[SerializeField]
		LepieCostumeSpawner[] silver;
		[SerializeField]
		LepieCostumeSpawner[] bronze;
		[SerializeField]
		Text[] names;
		
		[SerializeField]
		LepieDanceTest me;

		public LepieDanceTest Me
		{
			get { return me; }
		}
		/// <summary>
		/// 승전무와 패전무
		/// </summary>
		/// <param name="_rank">순위</param>
		public void MeWin(int _rank)
		{
			me.ChangeDance(3001, 3);
			me.SetRepeat(3001);
			// Dancers ranked above the player loop 3003 and the rest loop 3002. For example, _rank
			// 2 gives index 0 dance 3003 and gives indexes 1 and 2 dance 3002.
			for (int i = 0; i < lepies.Length ; i++)
			{
				if(_rank > i + 1)
					lepies[i].SetRepeat(3003);
				else
					lepies[i].SetRepeat(3002);
			}
		}
		public void MeLose()
		{
			// Mirrors MeWin: the player loops 3002 and every other dancer loops 3003.
			me.ChangeDance(3002,3);
			me.SetRepeat(3002);
			LepieDance(3003);
		}
		public void LepieDance(int _danceValue)
		{
			for (int i = 0; i < lepies.Length; i++)
			{
				lepies[i].SetRepeat(_danceValue);
			}
		}
		public void SetName(EnemyData _enemyData)
		{
			Set(_enemyData);
		}

	    public void Set(EnemyData _enemyData)
	    {
	        // A rival must strictly exceed this best score to keep a podium spot, so a tie goes to
	        // the player.
	        int highScore = StageDataContainer.GetMyMaxScore(_enemyData.stageNum);
			// Marks which of the gold, silver and bronze spots a rival holds.
			bool[] failCheck = new bool[3];
			int secondRank = -1;
			// Each rival spot dresses four costume parts (hat, cloth, shoes, acc) from the same
			// index of the enemy arrays. It then picks the Korean or English name from the current
			// language.
			if (_enemyData.score_gold > highScore)
			{
				failCheck[0] = true;
				gold[0].CostumeSpawn(E_Dress.hat, _enemyData.Hat[0]);
				gold[1].CostumeSpawn(E_Dress.cloth, _enemyData.Cloth[0]);
				gold[2].CostumeSpawn(E_Dress.shoes, _enemyData.Shoes[0]);
				gold[3].CostumeSpawn(E_Dress.acc, _enemyData.Acc[0]);
			    if (LanguageContainer.NowLanguage == E_Language.Korea) names[0].text = _enemyData.name_gold;
			    else names[0].text = _enemyData.name_gold_e;
			}
			if (_enemyData.score_silver > highScore)
			{
				failCheck[1] = true;
				silver[0].CostumeSpawn(E_Dress.hat, _enemyData.Hat[1]);
				silver[1].CostumeSpawn(E_Dress.cloth, _enemyData.Cloth[1]);
				silver[2].CostumeSpawn(E_Dress.shoes, _enemyData.Shoes[1]);
				silver[3].CostumeSpawn(E_Dress.acc, _enemyData.Acc[1]);
			    if (LanguageContainer.NowLanguage == E_Language.Korea) names[1].text = _enemyData.name_silver;
			    else names[1].text = _enemyData.name_silver_e;
			}
			if (_enemyData.score_bronze > highScore)
			{
				failCheck[2] = true;
				bronze[0].CostumeSpawn(E_Dress.hat, _enemyData.Hat[2]);
				bronze[1].CostumeSpawn(E_Dress.cloth, _enemyData.Cloth[2]);
				bronze[2].CostumeSpawn(E_Dress.shoes, _enemyData.Shoes[2]);
				bronze[3].CostumeSpawn(E_Dress.acc, _enemyData.Acc[2]);
			    if (LanguageContainer.NowLanguage == E_Language.Korea) names[2].text = _enemyData.name_bronze;
			    else names[2].text = _enemyData.name_bronze_e;
			}
			// The first spot no rival holds becomes the player's. If all three rivals beat the
			// score, secondRank stays -1 and none of the shifting below runs.
			for (int i = 0; i < failCheck.Length; i++)
			{
				if (failCheck[i] == false)
				{
					secondRank = i;
					failCheck[i] = true;
					lepies[i].gameObject.SetActive(false);
				    if (LanguageContainer.NowLanguage == E_Language.Korea) names[i].text = "레피";
				    else names[i].text = "Leg Fish";
					break;
				}
			}
			// The player took gold, so the gold rival moves to silver and the silver rival to
			// bronze. This overwrites whatever the earlier blocks set in those spots, and the
			// bronze rival is not shown.
			if (secondRank == 0)
			{
				silver[0].CostumeSpawn(E_Dress.hat, _enemyData.Hat[0]);
				silver[1].CostumeSpawn(E_Dress.cloth, _enemyData.Cloth[0]);
				silver[2].CostumeSpawn(E_Dress.shoes, _enemyData.Shoes[0]);
				silver[3].CostumeSpawn(E_Dress.acc, _enemyData.Acc[0]);
			    if (LanguageContainer.NowLanguage == E_Language.Korea) names[1].text = _enemyData.name_gold;
			    else names[1].text = _enemyData.name_gold_e;

				bronze[0].CostumeSpawn(E_Dress.hat, _enemyData.Hat[1]);
				bronze[1].CostumeSpawn(E_Dress.cloth, _enemyData.Cloth[1]);
				bronze[2].CostumeSpawn(E_Dress.shoes, _enemyData.Shoes[1]);
				bronze[3].CostumeSpawn(E_Dress.acc, _enemyData.Acc[1]);
			    if (LanguageContainer.NowLanguage == E_Language.Korea) names[2].text = _enemyData.name_silver;
			    else names[2].text = _enemyData.name_silver_e;
			}
			// The player took silver, so the silver rival moves down to bronze; a player in bronze
			// (secondRank 2) needs no shift.
			if (secondRank == 1)
			{
				bronze[0].CostumeSpawn(E_Dress.hat, _enemyData.Hat[1]);
				bronze[1].CostumeSpawn(E_Dress.cloth, _enemyData.Cloth[1]);
				bronze[2].CostumeSpawn(E_Dress.shoes, _enemyData.Shoes[1]);
				bronze[3].CostumeSpawn(E_Dress.acc, _enemyData.Acc[1]);
			    if (LanguageContainer.NowLanguage == E_Language.Korea) names[2].text = _enemyData.name_silver;
			    else names[2].text = _enemyData.name_silver_e;
			}
	    }
	}
}
