/*
 * The parts a hit detector can stand for. The names are the keys of the body-part damage
 * multipliers and kill rewards in the definitions, and of a mission's required body part.
 */
namespace MH
{
    public enum BodyPartType
    {
        NotDefined,
        Head,
        Brain,
        Heart,
        Lung,
        Body,
        Armor,
        BossHead,
        BossKnee,
        BossStomach,
    }
}
