/*
 * Shows and hides a tooltip entity while the user interacts with each of eight scene objects. Init
 * finds each object by name, keeps its Interactable, and registers a pair of handlers with
 * MRTKButtonListener. Every handler pair calls DisplayEntity on the entity named after its object
 * plus "Tooltip". StartComponent runs Init and then hides "Env". EndComponent removes the same
 * handlers through the fields Init filled, so Init must have run before it.
 */
using DltFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;

public class DeviceToolTipSceneComponent : SceneComponent
{
    /// <summary>
    /// These Interactables are cached by Init so that EndComponent can pass the same objects to
    /// RemoveListener. All eight stay null until Init runs.
    /// </summary>
    private Interactable dj_1_1Interactable;
    private Interactable dj_2_1Interactable;
    private Interactable crsx_lnq1Interactable;
    private Interactable crsx_lnqInteractable;
    private Interactable zhfq_zhutInteractable;
    private Interactable tghrq_waikInteractable;
    private Interactable bshrq_zhutInteractable;
    private Interactable lghrq_waikInteractable;
#region 生命周期函数
    public override void StartComponent()
    {
        Init();
        // Scale is set back to one before the entity is hidden, so it holds unit scale while
        // hidden.
        GetEntity<Transform>("Env").localScale = Vector3.one;
        DisplayEntity(false, "Env");
    }
#endregion
#region 初始化
    [AddListenerEvent()]
    private void Init()
    {
        // Each lookup matches the exact GameObject name through GameObject.Find, which only
        // returns active objects. All eight objects must therefore be present and active when Init
        // runs.
        dj_1_1Interactable = GameObject.Find("dj_1_1").GetComponent<Interactable>();
        dj_2_1Interactable = GameObject.Find("dj_2_1").GetComponent<Interactable>();
        crsx_lnq1Interactable = GameObject.Find("crsx_lnq1").GetComponent<Interactable>();
        crsx_lnqInteractable = GameObject.Find("crsx_lnq").GetComponent<Interactable>();
        zhfq_zhutInteractable = GameObject.Find("zhfq_zhut").GetComponent<Interactable>();
        tghrq_waikInteractable = GameObject.Find("tghrq_waik").GetComponent<Interactable>();
        bshrq_zhutInteractable = GameObject.Find("bshrq_zhut").GetComponent<Interactable>();
        lghrq_waikInteractable = GameObject.Find("lghrq_waik").GetComponent<Interactable>();
#region 企物接口MRTK按钮监听
        // Only the third and fourth arguments carry behavior here: the show and hide handlers for
        // this object. The second argument is null and the last two are do-nothing lambdas.
        MRTKButtonListener.AddListener(dj_1_1Interactable, null, OnDj_1_1Enter, OnDj_1_1Exit, () => { }, () => { });
        MRTKButtonListener.AddListener(dj_2_1Interactable, null, OnDj_2_1Enter, OnDj_2_1Exit, () => { }, () => { });
        MRTKButtonListener.AddListener(crsx_lnq1Interactable, null, OnCrsx_lnq1Enter, OnCrsx_lnq1Exit, () => { }, () => { });
        MRTKButtonListener.AddListener(crsx_lnqInteractable, null, OnCrsx_lnqEnter, OnCrsx_lnqExit, () => { }, () => { });
        MRTKButtonListener.AddListener(zhfq_zhutInteractable, null, OnZhfq_zhutEnter, OnZhfq_zhutExit, () => { }, () => { });
        MRTKButtonListener.AddListener(tghrq_waikInteractable, null, OnTghrq_waikEnter, OnTghrq_waikExit, () => { }, () => { });
        MRTKButtonListener.AddListener(bshrq_zhutInteractable, null, OnBshrq_zhutEnter, OnBshrq_zhutExit, () => { }, () => { });
        MRTKButtonListener.AddListener(lghrq_waikInteractable, null, OnLghrq_waikEnter, OnLghrq_waikExit, () => { }, () => { });
#endregion
    }
#endregion
#region 事件
    /// <summary>
    /// Each handler pair targets one tooltip entity whose name is the object name followed by
    /// "Tooltip". For example, dj_1_1 drives dj_1_1Tooltip, so the two names in the scene have to
    /// stay in step.
    /// </summary>
    private void OnDj_1_1Enter() { ShowToolTip("dj_1_1Tooltip") ;}
    private void OnDj_1_1Exit() { HideToolTip("dj_1_1Tooltip") ;}
    
    private void OnDj_2_1Enter() { ShowToolTip("dj_2_1Tooltip") ;}
    private void OnDj_2_1Exit() { HideToolTip("dj_2_1Tooltip") ;}
    
    private void OnCrsx_lnq1Enter() { ShowToolTip("crsx_lnq1Tooltip"); }
    private void OnCrsx_lnq1Exit() { HideToolTip("crsx_lnq1Tooltip"); }
    
    private void OnCrsx_lnqEnter() { ShowToolTip("crsx_lnqTooltip"); }
    private void OnCrsx_lnqExit() { HideToolTip("crsx_lnqTooltip"); }
    
    private void OnZhfq_zhutEnter() { ShowToolTip("zhfq_zhutTooltip"); }
    private void OnZhfq_zhutExit() { HideToolTip("zhfq_zhutTooltip"); }
    
    private void OnTghrq_waikEnter() { ShowToolTip("tghrq_waikTooltip"); }
    private void OnTghrq_waikExit() { HideToolTip("tghrq_waikTooltip"); }
    
    private void OnBshrq_zhutEnter() { ShowToolTip("bshrq_zhutTooltip"); }
    private void OnBshrq_zhutExit() { HideToolTip("bshrq_zhutTooltip"); }
    
    private void OnLghrq_waikEnter() { ShowToolTip("lghrq_waikTooltip"); }
    private void OnLghrq_waikExit() { HideToolTip("lghrq_waikTooltip"); }

    /// <summary>
    /// Both helpers only change visibility through DisplayEntity. Position and content of the
    /// tooltip are left to the scene.
    /// </summary>
    private void ShowToolTip(string toolTipEntity) { DisplayEntity(true,toolTipEntity); }
    private void HideToolTip(string toolTipEntity) { DisplayEntity(false,toolTipEntity); }
#endregion
#region 生命周期函数
    public override void EndComponent()
    {
        // 取消企物接口MRTK按钮监听
        if (dj_1_1Interactable == null || dj_2_1Interactable == null || crsx_lnq1Interactable == null || crsx_lnqInteractable == null || zhfq_zhutInteractable == null || tghrq_waikInteractable == null || bshrq_zhutInteractable == null || lghrq_waikInteractable == null)
        {
            // This return is reached when any field is null. In that case none of the eight
            // listeners is removed, not even those whose Interactable was found.
            return;
        }
        // Removal passes the same method groups that AddListener received for the show and hide
        // slots, and null for the last two.
        MRTKButtonListener.RemoveListener(dj_1_1Interactable, null, OnDj_1_1Enter, OnDj_1_1Exit, null,null);
        MRTKButtonListener.RemoveListener(dj_2_1Interactable, null, OnDj_2_1Enter, OnDj_2_1Exit, null,null);
        MRTKButtonListener.RemoveListener(crsx_lnq1Interactable, null, OnCrsx_lnq1Enter, OnCrsx_lnq1Exit, null,null);
        MRTKButtonListener.RemoveListener(crsx_lnqInteractable, null, OnCrsx_lnqEnter, OnCrsx_lnqExit, null,null);
        MRTKButtonListener.RemoveListener(zhfq_zhutInteractable, null, OnZhfq_zhutEnter, OnZhfq_zhutExit, null,null);
        MRTKButtonListener.RemoveListener(tghrq_waikInteractable, null, OnTghrq_waikEnter, OnTghrq_waikExit, null,null);
        MRTKButtonListener.RemoveListener(bshrq_zhutInteractable, null, OnBshrq_zhutEnter, OnBshrq_zhutExit, null,null);
        MRTKButtonListener.RemoveListener(lghrq_waikInteractable, null, OnLghrq_waikEnter, OnLghrq_waikExit, null,null);
    }
#endregion
}
