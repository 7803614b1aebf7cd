// Stand-in for FantasyFramework: the game names this namespace only in a using line and uses nothing from it.
namespace FantasyFramework
{
}
