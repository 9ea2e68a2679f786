/// <summary>
/// Base of the modules ModuleManager registers; Release runs when a module is unregistered.
/// </summary>
public abstract class BaseModule
{
    public virtual void Release() { }
}
