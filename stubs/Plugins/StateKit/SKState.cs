// Stand-in for Prime31 StateKit's SKState<T>: one state of an SKStateMachine<T>.
// The game's states override begin()/end() only, so update (like reason) is virtual, not abstract.
namespace Prime31.StateKit
{
	public abstract class SKState<T>
	{
		protected T _context;

		internal void setContext(T context)
		{
			_context = context;
		}

		// Called when the machine enters this state.
		public virtual void begin() { }

		// Called every update before update(), to let the state decide on a change of state.
		public virtual void reason() { }

		public virtual void update(float deltaTime) { }

		// Called when the machine leaves this state.
		public virtual void end() { }
	}
}
