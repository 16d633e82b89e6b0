/*
 * Declares an empty RecHL7 class with only a parameterless constructor.
 */
namespace ECGTools
{
    public class RecHL7
    {
        public RecHL7()
        {
        }
    }
}
