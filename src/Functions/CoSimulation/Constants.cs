/*
 * Shared string and list constants naming template folders, package names, tagged value keys,
 * stereotypes and element types, plus two plain data classes for primary use cases and activities.
 */
using System.Collections.Generic;

namespace BrilaRa.Functions.CoSimulation
{
    /// <summary>
    /// Every field is public static and not readonly, so any code can reassign it.
    /// </summary>
    static class Constants
    {
        public static string mosaikSimulatorTemplateFolder = @"\CoSimulationTemplates\Functional\";
        public static string mosaikScenarioTemplateFolder = @"\CoSimulationTemplates\Scenario\";
        public static string fredosarTemplateFolder = @"\FredosarTemplates\";
        /// <summary>
        /// Matches a name that starts with a letter, underscore or dollar sign and continues with
        /// those or digits, so "sim$1" passes while "1sim" and "my-sim" fail.
        /// </summary>
        public static string regexJavaNameValidator = @"^[a-zA-Z_$][a-zA-Z_$0-9]*$";
        public static string packageNameSimulation = "Mosaik Simulation";
        public static string packageNameFredosar = "Fredosar Code Generation";
        public static string taggedValueStepSize = "stepSize";
        public static string taggedValueAmount = "amount";
        public static string taggedStartType = "confKey";
        public static string taggedStartCommand = "confValue";
        public static string taggedModels = "models";
        public static string taggedFolder = "fileName";
        public static string taggedIsModeled = "isModeled";
        public static string stereoTypeMosaikSimulator = "MosaikSimulatorConfig";
        public static string stereoTypePUC = "Primary Use Case";
        public static string stereoTypeLogicalActor = "Logical Actor";
        public static string stereoTypeTrace = "trace";
        public static string diagramTypeUseCase = "Use Case";
        public static string elementTypeActivity = "Activity";
        public static string elementTypeArtifact = "Artifact";
        public static string elementTypeUseCase = "UseCase";
        public static string elementTypeNode = "Node";
        public static string elementTypeActor = "Actor";
        public static string elementTypeAssociation = "Association";
        public static string elementTypeAbstraction = "Abstraction";
        /// <summary>
        /// Holds three start types, and the generation default below, "cmd", is one of them.
        /// </summary>
        public static List<string> StartTypes = new List<string>() { "python", "cmd", "connect" };
        /// <summary>
        /// Lists the eight Java primitive type names plus String.
        /// </summary>
        public static List<string> defaultDataTypes = new List<string>() { "byte", "short", "int", "long", "float", "double", "boolean", "char", "String" };
        public static string defaultStartTypeGeneration = "cmd";
        public static string defaultStartCommand1 = "java -jar .";
        /// <summary>
        /// Begins with a space and carries a Python-style %(addr)s placeholder that this string
        /// leaves unfilled.
        /// </summary>
        public static string defaultStartCommand2 = " %(addr)s";


    }
    /// <summary>
    /// Keeps a primary use case's Id, Name and DiagramID alongside its EA.Element.
    /// </summary>
    public class PUC
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int DiagramID { get; set; }
        public EA.Element element { get; set; }
    }

    public class PrimaryActivity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
