/// <summary>
/// Generic view contract that exposes a read-only Context of type T, plus Activate and Deactivate.
/// </summary>
public interface IElementView<T>
{
	T Context{ get; }
	void Activate();
	void Deactivate();
}
