/*
 * Declares an empty internal class that holds no fields or methods.
 */
namespace PrinoVex.Recovery.PfcFileReader
{
    class HeaderVariables
    {
    }
}
