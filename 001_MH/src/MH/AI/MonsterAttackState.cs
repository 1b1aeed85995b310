/*
 * Monster attack phases, from the start of an attack to a fatality or the monster's death.
 */
namespace MH.AI
{
    public enum MonsterAttackState
    {
        NotDefined, 
        StartAttack,
        Fatality,
        MonsterDeath
    }
}
