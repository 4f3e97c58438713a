// Stand-in for DROCService.Contract, the contract of the console's room-display server (waiting
// room and exam room displays). It is a stand-in, not the server's code.
namespace DROCService.Contract
{
    /// <summary>
    /// The kinds of module that subscribe to the server; a parameter goes to the subscribers of
    /// one kind.
    /// </summary>
    public enum ModuleType
    {
        UI,
        VetInformationCollectionModule,
        ExamModule,
        ReviewStation,
        XR
    }

    /// <summary>
    /// What a sent parameter holds.
    /// </summary>
    public enum MessageType
    {
        ParameterList,
        ABGR,
        BELROREL_PARAMETER
    }
}
