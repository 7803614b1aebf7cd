// Stand-in for the Lua framework's LuaInterface namespace: the game names it only in a using line and uses nothing from it.
namespace LuaInterface
{
}
