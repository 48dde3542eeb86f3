/*
 * Declares an empty header class with no members or behavior.
 */
namespace Game.Web.Themes.Standard
{
    public class Common_Header
    {
    }
}
