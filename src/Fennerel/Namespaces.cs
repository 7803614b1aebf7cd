/*
 * The Fennerel.Setting and Fennerel.Group namespaces, named by using lines in Player.cs and
 * PlayerAvatar.cs. Nothing is declared in them.
 */
namespace Fennerel.Setting
{
}

namespace Fennerel.Group
{
}
