using UnityEngine;

public abstract class StatusAilmentBlock : MonoBehaviour
{
    bool enable;

    private void OnTriggerEnter(Collider collider)
    {
        if (enable)
            return;

        enable = true;

        collider.transform.FindComponent<Girl>(girl => Begin(girl));
    }

    private void OnTriggerExit(Collider collider)
    {
        enable = false;
        collider.transform.FindComponent<Girl>(girl => End(girl));
    }

    virtual protected void Begin(Girl girl)
    { }
    virtual protected void End(Girl girl)
    { }
}
