// Stand-in for PigeonCoopToolkit's SmokeTrail (Effects.Trails): a trail like its base; the smoke look is not drawn.
namespace PigeonCoopToolkit.Effects.Trails
{
	public class SmokeTrail : TrailRenderer_Base
	{
	}
}
