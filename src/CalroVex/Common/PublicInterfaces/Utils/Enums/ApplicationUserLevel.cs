/*
 * User levels; the example sets Operator on ApplicationService.UserLevel.
 */
namespace CalroVex.PublicInterfaces.Utils.Enums
{
    public enum ApplicationUserLevel
    {
        Operator,
        Standard
    }
}
