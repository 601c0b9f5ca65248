/// <summary>
/// Health contract: a settable value plus damage, heal and death operations.
/// </summary>
public interface IHasHealth
{
    float health { get; set; }
    void takeDamage(float amount);
    void heal(float amount);
    void die();
}
