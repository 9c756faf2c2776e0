/*
 * Base class for trigger blocks that change the Girl while she is inside. Begin runs once on entry
 * and End once on exit, and the enable flag ignores further entries until an exit.
 */
using UnityEngine;

public abstract class StatusAilmentBlock : MonoBehaviour
{
    bool enable;

    private void OnTriggerEnter(Collider collider)
    {
        if (enable)
            return;

        collider.transform.FindComponent<Girl>(girl => { enable = true; Begin(girl); });
    }

    private void OnTriggerExit(Collider collider)
    {
        if (!enable)
            return;

        collider.transform.FindComponent<Girl>(girl => { enable = false; End(girl); });
    }

    virtual protected void Begin(Girl girl)
    { }
    virtual protected void End(Girl girl)
    { }
}
