using System;
using System.Linq;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using Xunit;

public class TypicalAccidentTests : SceneTest
{
    private const string Call = "call TypicalAccidentOperationSceneComponent ";

    public TypicalAccidentTests()
    {
        // This is one accident's config. Its three audio names are what the steps below log.
        Run(Call + "Init [{\"frameEntityName\":[\"kj_1\"],\"abnormalPhenomenonEntityName\":[\"lghrq_waik\"]," +
            "\"abnormalPhenomenonEffectEntityName\":[\"tx_yc1\"],\"abnormalPhenomenonAudioName\":\"事故1异常现象\"," +
            "\"faultCauseAnalysisAudioName\":\"事故1原因分析\",\"faultHandlingMethodsAudioName\":\"事故1处理方法\"}]");
    }

    private static string[] Materials(string name) =>
        Object(name).GetComponent<MeshRenderer>().materials.Select(m => m.name).ToArray();

    private static bool Active(string name) => Object(name).activeSelf;

    [Fact]
    public void Accident1IsShownAnalysedHandledAndReverted()
    {
        // Showing the phenomenon swaps the shell to a single Transparent material and turns on its
        // effect.
        Assert.Equal("audio: 事故1异常现象\n", Run(Call + "ShowAbnormalPhenomenon"));
        Assert.Equal(new[] { "Transparent" }, Materials("lghrq_waik"));
        Assert.True(Active("tx_yc1"));
        Assert.Equal("audio: 事故1原因分析\n", Run(Call + "ShowFaultCauseAnalysis"));

        Assert.Equal("audio: 事故1处理方法\n", Run(Call + "Accident1FaultHandlingMethods"));
        // The valve to turn gains Outline as a second material.
        Assert.Equal(new[] { "fm_77 3", "Outline" }, Materials("fm_77 3"));

        // Touching turns it to -45 on y, drops Outline and shows the cold-water objects.
        Run("touch fm_77 3");
        Assert.Equal(new Vector3(0, -45, 0), Object("fm_77 3").transform.localEulerAngles);
        Assert.Equal(new[] { "fm_77 3" }, Materials("fm_77 3"));
        Assert.True(new[] { "ColdWaterkuai", "Allcold5", "Allcold6", "Allcold7", "Allcold8", "Allcold9" }.All(Active));

        // A further click doesn't turn it again.
        Run("click fm_77 3");
        Assert.Equal(new Vector3(0, -45, 0), Object("fm_77 3").transform.localEulerAngles);

        Run(Call + "Accident1Revert");
        Assert.False(Active("Allcold5"));
        Assert.Equal(new[] { "lghrq_waik" }, Materials("lghrq_waik"));
        Assert.False(Active("tx_yc1"));
    }

    [Fact]
    public void RevertDuringATurnStopsIt()
    {
        Run(Call + "Accident1FaultHandlingMethods");
        InputSimulation.Touch("fm_77 3");
        PlayerLoop.RunFor(TimeSpan.FromSeconds(0.2));
        // Mid-turn, 0.2 s in, it stands at -20 of its -45.
        Assert.Equal(-20, Object("fm_77 3").transform.localEulerAngles.y);

        // Reverting mid-turn leaves it at the end angle -45, not 0, and hides the water.
        Run(Call + "Accident1Revert");

        Assert.Equal(new Vector3(0, -45, 0), Object("fm_77 3").transform.localEulerAngles);
        Assert.False(Active("ColdWaterkuai"));
    }

    [Fact]
    public void Accident2TurnsTheValveThenPutsOutTheFire()
    {
        Assert.Contains("anim: tx9_2 Start", Run(Call + "Accident2FaultHandlingMethods"));

        // The valve click ends the fire animation and turns fm_60 1 by -720 on z, two full turns.
        Assert.Contains("anim: tx9_2 None", Run("click fm_87"));
        Assert.Equal(-720, Object("fm_60 1").transform.localEulerAngles.z);
        Assert.False(Active("tx9_1_1") || Active("tx9_1_2") || Active("tx9_1_3"));

        Run(Call + "Accident2Revert");
        Assert.True(Active("tx9_1_1") && Active("tx9_1_2") && Active("tx9_1_3"));
        // Revert brings back the fires and shrinks tx9_2 to zero.
        Assert.Equal(new Vector3(0, 0, 0), Object("tx9_2").transform.localScale);
    }

    [Fact]
    public void Accident2RevertedJustAfterTheTurnStaysReverted()
    {
        Run(Call + "Accident2FaultHandlingMethods");
        InputSimulation.Touch("fm_87");
        PlayerLoop.RunFor(TimeSpan.FromSeconds(1.9));
        // 1.9 s after the touch, tx9_2 is full size; a revert then must still shrink it.
        Assert.Equal(Vector3.one, Object("tx9_2").transform.localScale);

        Run(Call + "Accident2Revert");
        Assert.True(GameObject.Find("tx9_1_1").activeSelf);
        Assert.Equal(new Vector3(0, 0, 0), Object("tx9_2").transform.localScale);

        Run(Call + "Accident2FaultHandlingMethods");
        InputSimulation.Touch("fm_87");
        // At 1.2 s the turn is still pending, and reverting must stop it before it logs its None
        // step.
        PlayerLoop.RunFor(TimeSpan.FromSeconds(1.2));
        Assert.DoesNotContain("anim: tx9_2 None", Run(Call + "Accident2Revert"));
        Assert.Equal(new Vector3(0, 0, 0), Object("tx9_2").transform.localScale);
        Assert.True(GameObject.Find("tx9_1_1").activeSelf);
    }

    [Fact]
    public void Accident3RevertReleasesItsProcess()
    {
        Run(Call + "Accident3FaultHandlingMethods", Call + "HideAbnormalPhenomenonEffect");
        // This sets up the state the sequence starts from.
        GameObject.Find("tx10_3").SetActive(true);
        GameObject.Find("tx12_1").SetActive(false);

        InputSimulation.Touch("bsfm_10_fm_77");
        PlayerLoop.RunFor(TimeSpan.FromSeconds(0.5));
        Assert.True(Active("tx12_1"));
        Assert.True(Active("tx10_3"));
        // tx10_3 goes off later than tx12_1 comes on: by 3.5 s, not at 0.5 s.
        PlayerLoop.RunFor(TimeSpan.FromSeconds(3));
        Assert.False(Active("tx10_3"));
        Assert.True(Active("tx12_1"));
        // The sequence is finished so the revert runs with nothing pending.
        PlayerLoop.RunUntilIdle();
        Assert.False(Active("tx12_1") || Active("tx10_2"));

        Run(Call + "Accident3Revert");
        Assert.False(Active("tx12_1"));
        Assert.True(Active("tx10_3"));
        Assert.True(Active("tx10_2"));
    }

    [Fact]
    public void Accident4ValvesAreTurnedOneAfterAnother()
    {
        Run(Call + "Accident4FaultHandlingMethods");
        // This is hidden so fm_69's click can be seen showing it.
        GameObject.Find("tx3_1").SetActive(false);
        Assert.Contains("Outline", Materials("fm_65"));

        // The order is fm_65, fm_58, fm_69, fm_60; after each click the Outline moves to the next
        // valve.
        Run("click fm_65");
        Assert.Equal(720, Object("fm_65").transform.localEulerAngles.z);
        Assert.False(Active("tx4_1") || Active("tx11"));
        Assert.Contains("Outline", Materials("fm_58"));

        Run("click fm_58");
        Assert.Equal(720, Object("fm_58").transform.localEulerAngles.z);
        Assert.Contains("Outline", Materials("fm_69"));

        Run("click fm_69");
        Assert.True(Active("tx3_1"));
        Run("click fm_60");
        Assert.Equal(-720, Object("fm_60").transform.localEulerAngles.z);
        Assert.DoesNotContain("Outline", Materials("fm_60"));
        Assert.True(Active("Allhot15"));

        Run(Call + "Accident4Revert");
        // Revert zeroes every valve's z and restores tx4_1 and tx11.
        Assert.True(new[] { "fm_65", "fm_58", "fm_69", "fm_60" }.All(v => Object(v).transform.localEulerAngles.z == 0));
        Assert.True(Active("tx4_1") && Active("tx11"));
        Assert.False(Active("tx3_1"));
    }

    [Fact]
    public void InKindHidesTheFrameAndShowsOnlyTheCurrentValvesOutline()
    {
        // InKindInit runs with and without a list; both the shell and the named valve end up under
        // Clone.
        Run("click ModelSelect/InKind", "scan T1 0 0 0", Call + "InKindInit", Call + "InKindInit [[\"fm_77 3\"]]");
        Assert.Equal("Clone", Object("lghrq_waik").transform.parent.name);
        Assert.Equal("Clone", Object("fm_77 3").transform.parent.name);

        Run(Call + "HideFrame");
        Assert.False(Active("SX_crsx") || Active("blcakO") || Active("kj_1") || Active("lghrq_waik"));

        Run(Call + "Accident1FaultHandlingMethods");
        // With the frame hidden, the valve shows only Outline; ShowFrame gives its own material
        // back.
        Assert.Equal(new[] { "Outline" }, Materials("fm_77 3"));

        Run(Call + "ShowFrame");
        Assert.Equal(new[] { "fm_77 3", "Outline" }, Materials("fm_77 3"));
        Assert.True(Active("lghrq_waik"));

        // It is turned so the recovery can be seen resetting it to zero as well as unparenting.
        Object("lghrq_waik").transform.localEulerAngles = new Vector3(0, 90, 0);
        Run(Call + "InKindRecovery");
        Assert.Null(Object("lghrq_waik").transform.parent);
        Assert.Null(Object("fm_77 3").transform.parent);
        Assert.Equal(new Vector3(0, 0, 0), Object("lghrq_waik").transform.localEulerAngles);
    }

    [Fact]
    public void InKindRevertWithTheFrameHiddenGivesTheValveItsMaterialsBack()
    {
        Run("click ModelSelect/InKind", "scan T1 0 0 0", Call + "InKindInit", Call + "HideFrame");
        Run(Call + "Accident4FaultHandlingMethods", "click fm_65");
        Assert.Equal(new[] { "Outline" }, Materials("fm_58"));

        Run(Call + "Accident4Revert");
        // Revert restores the valve's own material even though that material was hidden with the
        // frame.
        Assert.Equal(new[] { "fm_58" }, Materials("fm_58"));

        Run(Call + "Accident1FaultHandlingMethods", Call + "Accident1Revert");
        Assert.Equal(new[] { "fm_77 3" }, Materials("fm_77 3"));
    }
}
