// Stand-in for the host EA's automation enumeration ScenarioStepType: whether the system or an
// actor takes a scenario step, with EA's values.
namespace EA
{
    public enum ScenarioStepType
    {
        stSystem = 0,
        stActor = 1
    }
}
