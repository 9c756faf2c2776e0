/*
 * While the Girl is inside, her power gain is multiplied by percent, cycled by climb count; with
 * the defaults that is 0.5 on even counts and 1.1 on odd ones.
 */
using UnityEngine;

public class StatusAilmentBlockRoughness : StatusAilmentBlock
{
    public float[] percent = { 0.5f, 1.1f };

    protected override void Begin(Girl girl)
    {
        girl.ChangeGetPowerFunc((power, climbCount) => power * percent[climbCount % percent.Length]);
    }

    protected override void End(Girl girl)
    {
        girl.ResetGetPowerFunc();
    }
}
