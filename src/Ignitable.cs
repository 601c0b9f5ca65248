/// <summary>
/// Marks objects that react to fire; projectiles call ignite on hit.
/// </summary>
public interface Ignitable
{
    void ignite();
}
