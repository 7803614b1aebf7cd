// Stand-in for BrameTix: the game names this namespace only in a using line and uses nothing from it.
namespace BrameTix
{
}
