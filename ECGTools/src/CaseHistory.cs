/*
 * Holds one patient's case history as plain settable properties, with no logic of its own. Height,
 * weight and BMI are stored separately, and each listed condition has an integer field paired with
 * a free-text field of the same name plus "Text". A list of diagnosis code entries completes the
 * record.
 */
using System.Collections.Generic;


namespace ECGTools
{
    public class CaseHistory
    {
        public double Height                 { get; set; }
        public int Weight                    { get; set; }
        /// <summary>
        /// BMI is a stored integer and is never derived here from Height and Weight, so a caller
        /// that changes either value must update BMI itself if the two are to agree.
        /// </summary>
        public int BMI                       { get; set; }
        public string InsuranceNumber        { get; set; }
        /// <summary>
        /// Each int/Text pair from here down is independent. Nothing in this class ties the number
        /// to its text or limits the number to any range.
        /// </summary>
        public int Smoking                   { get; set; }
        public string SmokingText            { get; set; }
        public int Coronary                  { get; set; }
        public string CoronaryText           { get; set; }
        public int Sporty                    { get; set; }
        public string SportyText             { get; set; }
        public int AfterHeartAttack          { get; set; }
        public string AfterHeartAttackText   { get; set; }
        public int ArterialHypertension      { get; set; }
        public string ArterialHypertensionText{ get; set; }
        public int HeartFailure              { get; set; }
        public string HeartFailureText       { get; set; }
        public int SleepSyndrome             { get; set; }
        public string SleepSyndromeText      { get; set; }
        public int Thrombo                   { get; set; }
        public string ThromboText            { get; set; }
        public int Diabetes                  { get; set; }
        public string DiabetesText           { get; set; }
        public int HyperLipoProtien          { get; set; }
        public string HyperLipoProtienText   { get; set; }
        public int VascularDilema            { get; set; }
        public string VascularDilemaText     { get; set; }
        public int PeripheralArtery          { get; set; }
        public string PeripheralArteryText   { get; set; }
        public int Hyperthyroidism           { get; set; }
        public string HyperthyroidismText    { get; set; }
        public int COPD                      { get; set; }
        public string COPDText               { get; set; }
        /// <summary>
        /// Not created by the class, so it stays null until a caller assigns a list.
        /// </summary>
        public List<Code_Sequence_Macro_M> DiagnosisCodes { get; set; }
    }
}
