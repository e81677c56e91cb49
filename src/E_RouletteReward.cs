// '_' 뒤의 숫자가 보상 개수
public enum E_RouletteReward
{
    /// <summary>
    /// The first four entries share names and values 0 to 3 with E_Dress.
    /// </summary>
    Hat,
    Cloth,
    Shoes,
    Acc,
    Pear_100,
    Pear_300,
    Pear_500,
    Pear_1000,
    Pear_1500,
    Pear_3000,
    Pear_5000,
    Ticket_1,
    Ticket_2,
    Ticket_3,
    Ticket_5
}
