/*
 * One dance entry read from JSON: number, stars, score and two names.
 */
using System;

[Serializable]
public class DanceData
{
    public int num;
    public int star;
    public int score;
    public string name_k;
    public string name_e;
}
