/*
 * Shows an honorary in the base item view, given either the object itself or an id looked up in
 * the honorary master.
 */
using UnityEngine;
using STCommon;

public class STHonoraryView : STSuperItemView
{
    public void Setup(STHonorary honorary)
    {
        base.Setup(honorary);
    }

    public void Setup(int honoraryId)
    {
        STHonorary honorary = STModelManager<STHonoraryMaster>.instance.FindHonoraryById(honoraryId);
        base.Setup(honorary);
    }
}
