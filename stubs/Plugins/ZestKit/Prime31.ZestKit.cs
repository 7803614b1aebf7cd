// Stand-in for Prime31 ZestKit: the game names this namespace only in using lines and uses nothing from it.
// (The namespace Prime31, also named only in a using line, exists through this one and Prime31.StateKit.)
namespace Prime31.ZestKit
{
}
