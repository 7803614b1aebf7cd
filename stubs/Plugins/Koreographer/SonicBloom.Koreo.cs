// Stand-in for Koreographer (SonicBloom.Koreo): the game names this namespace only in using lines and uses nothing from it.
namespace SonicBloom.Koreo
{
}
