// Stand-in for GoKit's AbstractGoTween: a tween's clock. It runs duration seconds per iteration, forever when the
// iteration count is -1, and PingPong iterations alternate direction. A paused tween does not advance.
using System;

public abstract class AbstractGoTween
{
	// When true, Go drops the tween once it is complete; when false, Go keeps it so it can be rewound.
	public bool autoRemoveOnComplete = true;

	protected float duration;
	protected int iterations = 1;
	protected GoLoopType loopType;
	protected Action<AbstractGoTween> onUpdateHandler;

	private float _elapsed;
	private bool _paused;

	internal bool isComplete { get; private set; }

	internal void update(float deltaTime)
	{
		if (_paused || isComplete)
			return;

		_elapsed += deltaTime;
		int iteration = duration > 0f ? (int)(_elapsed / duration) : iterations;
		float t;
		if (iterations >= 0 && iteration >= iterations)
		{
			isComplete = true;
			iteration = iterations - 1;
			t = 1f;
		}
		else
		{
			t = (_elapsed - iteration * duration) / duration;
		}
		if (loopType == GoLoopType.PingPong && iteration % 2 == 1)
			t = 1f - t;

		apply(t, isComplete);
		if (onUpdateHandler != null)
			onUpdateHandler(this);
	}

	public void pause()
	{
		_paused = true;
	}

	// Puts the tween back at its start, values included. It keeps its paused state; there is no delay to skip.
	public void rewind(bool skipDelay = true)
	{
		_elapsed = 0f;
		isComplete = false;
		apply(0f, false);
		if (onUpdateHandler != null)
			onUpdateHandler(this);
	}

	// Sets the tweened values for t in 0..1 of one iteration; complete is true on the last update.
	protected abstract void apply(float t, bool complete);
}
