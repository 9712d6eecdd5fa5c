namespace MivoTor.AutomatedTask
{
    /// <summary>
    /// The host works against this contract, so it can drive tasks loaded in another AppDomain
    /// without knowing their concrete types.
    /// </summary>
    public interface IAutomatedTask
    {
        /// <summary>
        /// Configuration string xml passed from the AutomationContainer to Support
        /// evaluations and Update
        /// </summary>
        string Config { get; set; }

        /// <summary>
        /// Execue the automation task. To be implemented by Automated Tasks
        /// </summary>
        void Execute();

        /// <summary>
        /// Indicate if the automation has instantiated it's self and can in fact be active on a schedule.
        /// </summary>
        /// <returns></returns>
        bool IsActive();
    }
}
