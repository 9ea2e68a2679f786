/// <summary>
/// A state run by StateMachine&lt;T&gt; on behalf of its owner Target.
/// </summary>
public interface IStateAction<T>
{
    T Target { get; set; }

    void Enter();

    void Execute();

    void Exit();
}
