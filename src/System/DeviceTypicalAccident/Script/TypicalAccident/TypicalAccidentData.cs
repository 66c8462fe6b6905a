/*
 * Serializable set of names for one typical accident: frame, phenomenon and effect entities, plus
 * three audio names, with no behavior.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TypicalAccidentData
{
    public List<string> frameEntityName = new List<string>();
    public List<string> abnormalPhenomenonEntityName = new List<string>();
    public List<string> abnormalPhenomenonEffectEntityName = new List<string>();
    public string abnormalPhenomenonAudioName;
    public string faultCauseAnalysisAudioName;
    public string faultHandlingMethodsAudioName;
}
