/*
 * Selectable knights; None is -1, below the zero-based real knights.
 */
namespace Rapunzel_Demo
{
    public enum KnightType
    {
        None = -1,
        English = 0,
        French = 1,
        Irish = 2,
        Scottish = 3,
        EnglishFemale = 4,
    }
}
