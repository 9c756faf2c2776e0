/*
 * While the Girl is inside, this block swaps her gravity, power, withstand and fatigue values for
 * its own settings. Begin saves her values in the tmp fields and End restores them.
 */
using UnityEngine;

public class StatusAilmentBlockSlip : StatusAilmentBlock
{
    /// <summary>
    /// Defaults to half the y of the project gravity.
    /// </summary>
    public float gravity = Physics.gravity.y * 0.5f;
    public float power = 5.0f;
    public float withstandTime = 0.0f;
    public float fatiguePower = 5.0f;
    public float fatigueWithstandTime = 0.0f;
    float tmpGravity;
    float tmpPower;
    float tmpWithstandTime;
    float tmpFatiguePower;
    float tmpFatigueWithstandTime;

    /// <summary>
    /// The tmp fields hold only one saved set, so each Begin must be followed by an End before the
    /// next Begin.
    /// </summary>
    protected override void Begin(Girl girl)
    {
        tmpGravity = girl.gravity;
        tmpPower = girl.power;
        tmpWithstandTime = girl.withstandTime;
        tmpFatiguePower = girl.fatiguePower;
        tmpFatigueWithstandTime = girl.fatigueWithstandTime;

        girl.gravity = gravity;
        girl.power = power;
        girl.withstandTime = withstandTime;
        girl.fatiguePower = fatiguePower;
        girl.fatigueWithstandTime = fatigueWithstandTime;
    }

    protected override void End(Girl girl)
    {
        girl.gravity = tmpGravity;
        girl.power = tmpPower;
        girl.withstandTime = tmpWithstandTime;
        girl.fatiguePower = tmpFatiguePower;
        girl.fatigueWithstandTime = tmpFatigueWithstandTime;
    }
}
