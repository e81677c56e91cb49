// The start: plays the host's part for a solo lesson. It loads the data files, builds the "Solo" scene as Unity would,
// runs frames and taps each note when its ring is smallest, until the result shows. Optional argument: the seed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] _args)
    {
        UnityEngine.Random.InitState(_args.Length > 0 ? int.Parse(_args[0]) : 1);
        SceneBuilder.LoadData();
        DanceSoloControl solo = SoloScene.Build();
        NewRhythmControl rhythm = (NewRhythmControl)SceneBuilder.Get(solo, "rhythmControl");
        Host.RunUntil(() => rhythm.IsPlaying);
        foreach (int dance in solo.SoloDanceNum)
        {
            Console.WriteLine("Dance " + dance + ": " + DanceDataContainer.SearchDance(dance).name_e);
        }

        HashSet<Text> shown = new HashSet<Text>();
        SoloResult_Clear clear = (SoloResult_Clear)SceneBuilder.Get(solo, "soloResult_Clear");
        SoloResult_Fail fail = (SoloResult_Fail)SceneBuilder.Get(solo, "soloResult_Fail");
        Host.RunUntil(() =>
        {
            SoloScene.TapSmallestRings(rhythm);
            foreach (string judgement in SoloScene.NewJudgements(rhythm, shown))
            {
                Console.WriteLine("  " + judgement);
            }
            return clear.gameObject.activeInHierarchy || fail.gameObject.activeInHierarchy;
        });
        Host.Run(0.5f);
        Console.WriteLine("Score: " + NewRhythmScore.Instance.Score);
        Console.WriteLine(rhythm.IsClear ? "Lesson cleared" : "Lesson failed");
        foreach (Text text in (rhythm.IsClear ? clear.gameObject : fail.gameObject).GetComponentsInChildren<Text>())
        {
            if (text.text != "")
            {
                Console.WriteLine("  " + text.name + ": " + text.text);
            }
        }
        return 0;
    }
}
