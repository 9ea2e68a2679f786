/// <summary>
/// The Chinese members are the buff kinds that DataManager.BuffEffect's inspector attributes name.
/// </summary>
public enum AttackBuff
{
    None,
    AttackBuffNull,
    AttackFire,
    AttackThunder,
    AttackTosic,
    AttackSlowDown,
    AttackIce,
    眩晕,
    无敌,
    中毒,
    灼烧,
    狂暴,
    护甲强化
}
