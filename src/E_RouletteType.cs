public enum E_RouletteType
{
    Roulette_Ads,
    Roulette_500,
    Roulette_1500
}
