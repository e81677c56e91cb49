/*
 * One dress entry read from JSON: number, two names and cost.
 */
using System;

[Serializable]
public class DressData
{
    public int num;
    public string name_k;
    public string name_e;
    public int cost;
}
