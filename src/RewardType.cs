/// <summary>
/// What a rewarded video pays: the level's stunt cash again, or the free-cash amount.
/// </summary>
public enum RewardType
{
    DoubleReward,
    Coins
}
