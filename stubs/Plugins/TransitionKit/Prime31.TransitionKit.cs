// Stand-in for Prime31 TransitionKit: the game names this namespace only in a using line and uses nothing from it.
namespace Prime31.TransitionKit
{
}
