/*
 * Lists the matrix layer kinds; their numeric values are parsed from string command parameters.
 */
namespace BrilaRa.Model
{
    public enum TELTETIXMatrixTypes
    {
        None,
        Unknown,
        BusinessLayer,
        FunctionLayer,
        InformationLayer,
        CommunicationLayer,
        ComponentLayer
    }
}
