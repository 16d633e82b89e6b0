/*
 * Declares PrepareECGFiles, a class with no fields or methods.
 */
namespace ECGTools
{
    public class PrepareECGFiles
    {
        
    }

}
