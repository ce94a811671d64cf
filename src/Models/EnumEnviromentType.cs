/*
 * Two environment values: TEST is 0 and LIVE is 1, by order of declaration.
 */
namespace Allarel.Enums
{
    public enum EnumEnviromentType
    {
        TEST,
        LIVE
    }
}
