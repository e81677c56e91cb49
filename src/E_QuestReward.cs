public enum E_QuestReward
{
    Pear,
    Ticket
}
