/*
 * Drives a step-by-step workflow panel. Each repository command sets App.Repository.BatchAppend to
 * true, opens a dialog or runs model logic, and resets the flag in a finally block. Exceptions are
 * written to Logger instead of reaching the UI. Assigning AddIn subscribes to its diagram and
 * repository events, which keep MatrixCreationMessage, ShowExplanationChapter and IsRepositoryOpen
 * in step with the host for binding. The diagram MetaType strings are the shared key of the lookup
 * tables, so supporting another layer means adding that key to them. App and AddIn must be
 * assigned before the repository commands run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using EA;
using BrilaRa.Events;
using BrilaRa.Functions.Import;
using BrilaRa.Functions.KPI;
using BrilaRa.Functions.Transformation;
using BrilaRa.Helpers;
using BrilaRa.Logic;
using BrilaRa.Model;
using MessageBox = System.Windows.MessageBox;

namespace BrilaRa.BaseGUI.ViewModels
{
    public class StepThroughViewModel : ObservableObject
    {
        private readonly IDispatcher _dispatcher;

        /// <summary>
        /// Keyed by the exact MetaType string of the active diagram with the default case-sensitive
        /// comparer; any MetaType other than these five falls back to StandardDiagCreateMsg.
        /// </summary>
        private readonly Dictionary<string, string> _diagCreateMsg = new Dictionary<string, string>
            {
                {"TELTETIX Toolbox::TELTETIX Business Layer", Properties.Resources.StepThrough_GenDiagBusinessLayer}, 
                {"TELTETIX Toolbox::TELTETIX Function Layer", Properties.Resources.StepThrough_GenDiagFunctionLayer}, 
                {"TELTETIX Toolbox::TELTETIX Information Layer", Properties.Resources.StepThrough_GenDiagInformationLayer}, 
                {"TELTETIX Toolbox::TELTETIX Communication Layer", Properties.Resources.StepThrough_GenDiagCommunicationLayer},
                {"TELTETIX Toolbox::TELTETIX Component Layer", Properties.Resources.StepThrough_GenDiagComponentLayer},
            };

        private readonly Dictionary<string, TELTETIXMatrixTypes> _diagMatrixType = new Dictionary<string, TELTETIXMatrixTypes>
            {
                {"TELTETIX Toolbox::TELTETIX Business Layer", TELTETIXMatrixTypes.BusinessLayer}, 
                {"TELTETIX Toolbox::TELTETIX Function Layer", TELTETIXMatrixTypes.FunctionLayer}, 
                {"TELTETIX Toolbox::TELTETIX Information Layer", TELTETIXMatrixTypes.InformationLayer}, 
                {"TELTETIX Toolbox::TELTETIX Communication Layer", TELTETIXMatrixTypes.CommunicationLayer}, 
                {"TELTETIX Toolbox::TELTETIX Component Layer", TELTETIXMatrixTypes.ComponentLayer}, 
            };

        /// <summary>
        /// Display names used in the replace-matrix prompt of OnGenerateProperLayer; Unknown maps
        /// to a resource string and None has no entry, so looking up None leaves the out value
        /// null.
        /// </summary>
        private readonly Dictionary<TELTETIXMatrixTypes, string> _matrixTypeClearname = new Dictionary<TELTETIXMatrixTypes, string>
            {
                {TELTETIXMatrixTypes.Unknown, Properties.Resources.StepThrough_UnknownType}, 
                {TELTETIXMatrixTypes.BusinessLayer, "Business Layer"}, 
                {TELTETIXMatrixTypes.FunctionLayer, "Function Layer"}, 
                {TELTETIXMatrixTypes.InformationLayer, "Information Layer"}, 
                {TELTETIXMatrixTypes.CommunicationLayer, "Communication Layer"}, 
                {TELTETIXMatrixTypes.ComponentLayer, "Component Layer"}, 
            };

        /// <summary>
        /// Maps the same MetaType keys to chapter identifiers assigned to ShowExplanationChapter
        /// when such a diagram becomes active; a diagram with no entry leaves the current chapter
        /// unchanged.
        /// </summary>
        private readonly Dictionary<string, string> _diagExplainChapters =
            new Dictionary<string, string>
                {
                    {"TELTETIX Toolbox::TELTETIX Business Layer", "ExplainBusinessLayer"}, 
                    {"TELTETIX Toolbox::TELTETIX Function Layer", "ExplainFunctionLayer"}, 
                    {"TELTETIX Toolbox::TELTETIX Information Layer", "ExplainInformationLayer"}, 
                    {"TELTETIX Toolbox::TELTETIX Communication Layer", "ExplainCommunicationLayer"},
                    {"TELTETIX Toolbox::TELTETIX Component Layer", "ExplainComponentLayer"}
                };

        /// <summary>
        /// Starts with the standard text; the static field it reads is initialized before any
        /// instance exists, so its value is already set when this initializer runs.
        /// </summary>
        private string _matrixCreationMessage = StandardDiagCreateMsg;
        public StepThroughViewModel()
        {
            // The dispatcher is created here rather than passed in; only OnValidateKPIs uses it.
            _dispatcher = new DispatcherWrapper();

            // Every command is created once and bound to a handler that receives the command
            // parameter; only OnGenerateProperLayer and OnSelectExplanationChapter read that
            // parameter.
            ImportUCsCommand = new DelegateCommand(OnImportUCs);
            ModelTransformCommand = new DelegateCommand(OnModelTransform);
            CalcKPIsCommand = new DelegateCommand(OnCalcKPIs);
            ValidateKPIsCommand = new DelegateCommand(OnValidateKPIs);
            GenerateHLUCsCommand = new DelegateCommand(OnGenerateHLUCs);
            GeneratePUCsCommand = new DelegateCommand(OnGeneratePUCs);
            GenerateProperLayerCommand = new DelegateCommand(OnGenerateProperLayer);
            SelectExplanationChapter = new DelegateCommand(OnSelectExplanationChapter);
        }

        private void OnSelectExplanationChapter(object obj)
        {
            try
            {
                // A null or non-string parameter leaves the chapter unchanged; the diagram change
                // handler also calls this with a chapter taken from _diagExplainChapters.
                var chapter = obj as string;
                if (chapter == null)
                    return;

                // The setter raises PropertyChanged even when the new value equals the old one.
                ShowExplanationChapter = chapter;
            }
            catch
            {
            }
        }

        #region Properties

        private static readonly string StandardDiagCreateMsg = Properties.Resources.StepThrough_GenDiagStandard;
        public string ShowExplanationChapter
        {
            get { return _showExplanationChapter; }
            set
            {
                _showExplanationChapter = value;
                RaisePropertyChangedEvent("ShowExplanationChapter");
            }
        }

        public App App { get; set; }

        public Addin AddIn
        {
            get { return _addIn; }
            set
            {
                // Subscribes only for a new non-null instance, so assigning the same add-in twice
                // does not attach the handlers twice; assigning null just clears the field.
                if (value != null && !ReferenceEquals(value, _addIn))
                {
                    value.ActiveDiagramChanged += AddInOnActiveDiagramChanged;
                    value.ActiveRepositoryChanged += AddInOnActiveRepositoryChanged;
                }
                _addIn = value;
            }
        }

        private void AddInOnActiveDiagramChanged(object sender, EventArgs eventArgs)
        {
            // Events whose arguments are of any other type are ignored.
            var args = eventArgs as ActiveDiagramChangedEventArgs;
            if (args != null)
            {
                var currentDiagramTypeName = args.Diagram.MetaType;
                string label;
                // Example: a diagram with MetaType 'TELTETIX Toolbox::TELTETIX Function Layer'
                // shows the function-layer text; any other MetaType resets the message to the
                // standard text rather than keeping the previous one.
                MatrixCreationMessage = _diagCreateMsg.TryGetValue(currentDiagramTypeName, out label) ? label : StandardDiagCreateMsg;

                // Prüfen, ob eine Erläuterung für ein bestimmtes Diagramm definiert ist.
                string diagramExplanation;
                if (_diagExplainChapters.TryGetValue(args.Diagram.MetaType, out diagramExplanation))
                {
                    // Ja, zu der Erläuterung wechseln.
                    OnSelectExplanationChapter(diagramExplanation);
                }
            }
        }

        private void AddInOnActiveRepositoryChanged(object sender, EventArgs eventArgs)
        {
            var args = eventArgs as ActiveRepositoryChangedEventArgs;
            if(args != null)
            {
                // Mirrors the open flag carried by the event; arguments of another type leave it
                // as it is.
                IsRepositoryOpen = args.IsOpen;
            }
        }

        public string MatrixCreationMessage
        {
            get { return _matrixCreationMessage; }
            set
            {
                _matrixCreationMessage = value;
                RaisePropertyChangedEvent("MatrixCreationMessage");
            }
        }

        public bool IsRepositoryOpen
        {
            get { return _isRepositoryOpen; }
            set
            {
                _isRepositoryOpen = value; 
                RaisePropertyChangedEvent("IsRepositoryOpen");
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Set once in the constructor; the private setters keep the bound command instances fixed.
        /// </summary>
        public ICommand ImportUCsCommand { get; private set; }
        public ICommand ModelTransformCommand { get; private set; }
        public ICommand CalcKPIsCommand { get; private set; }
        public ICommand ValidateKPIsCommand { get; private set; }
        public ICommand GenerateHLUCsCommand { get; private set; }
        public ICommand GeneratePUCsCommand { get; private set; }
        public ICommand GenerateProperLayerCommand { get; private set; }
        public ICommand SelectExplanationChapter { get; private set; }
        #endregion

        #region Logic

        /// <summary>
        /// Imports use case elements from external sources into the repository if they don't exist in the repository yet
        /// </summary>
        /// <param name="obj">Not used</param>
        private void OnImportUCs(object obj)
        {
            try
            {
                    // BatchAppend is switched on before the dialog opens and reset in finally, so
                    // it returns to false even when the dialog throws.
                    App.Repository.BatchAppend = true;
                    // The using block disposes the import form once ShowDialog returns.
                    using (var importDialog = new ImportXmlUCForm { Repository = App.Repository })
                    {
                        importDialog.ShowDialog();
                    }
            }
            catch (Exception ex)
            {
                Logger.Error(String.Format("!! Exception at OnImportUCs: {0} !!", ex.Message), true);
            }
            finally
            {
                App.Repository.BatchAppend = false;
            }
        }

        /// <summary>
        /// Transforms use cases of a higher abstraction layer into the commands of a lower abstraction layer
        /// </summary>
        /// <param name="obj">Not used</param>
        private void OnModelTransform(object obj)
        {
            try
            {
                    App.Repository.BatchAppend = true;
                    // OnModelTransform, OnGenerateHLUCs and OnGeneratePUCs open the same form and
                    // differ only in the boolean flag and the element type passed; here the flag
                    // is false and the type is UseCase.
                    var modelTrans = new ModelTransFrom(App.Repository, TELTETIXMatrixTypes.None, false, ElementTypes.UseCase);
                    modelTrans.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Error(String.Format("!! Exception at OnModelTransform: {0} !!", ex.Message), true);
            }
            finally
            {
                App.Repository.BatchAppend = false;
            }
        }

        /// <summary>
        /// Calculates the CAPEX and OPEX of the elements by using the KPI defintion
        /// </summary>
        /// <param name="obj">Not used</param>
        private void OnCalcKPIs(object obj)
        {
            try
            {
                    App.Repository.BatchAppend = true;
                    // The form receives the repository through its property, and the KPI work
                    // happens inside the modal dialog before BatchAppend is reset.
                    var kpiCalcForm = new KPICalculationForm()
                    {
                        Repository = App.Repository
                    };
                    kpiCalcForm.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Error(String.Format("!! Exception at OnCalcKPIs: {0} !!", ex.Message), true);
            }
            finally
            {
                App.Repository.BatchAppend = false;
            }
        }

        /// <summary>
        /// Validates the added KPI values of the available model elements
        /// </summary>
        /// <param name="obj">Not used</param>
        private void OnValidateKPIs(object obj)
        {
            // The whole extraction and reporting loop runs through the dispatcher's Invoke, with
            // BatchAppend set and reset inside the delegate.
            _dispatcher.Invoke(() =>
                {
                    try
                    {
                        App.Repository.BatchAppend = true;
                        // ExtractElements is called with null as its second argument; the Element
                        // of each returned item is wrapped in a report item.
                        var elemList = ModelElementLogic.ExtractElements(App.Repository, null);
                        foreach(var elem in elemList)
                        {
                            // ReportKPIValidationItem is called once per extracted element, each
                            // time with the same two fixed message strings.
                            AddIn.ReportKPIValidationItem(ReportItemFactory.NewReportItem(elem.Element, new[] { "Missing CAPEX KPI Element", "Missing OPEX Value" }));
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(String.Format("!! Exception at OnValidateKPIs: {0} !!", ex.Message), true);
                    }
                    finally
                    {
                        App.Repository.BatchAppend = false;
                    }
                });
        }

        /// <summary>
        /// Generates high level use cases out of a business use case model structure
        /// </summary>
        /// <param name="obj">Not used</param>
        private void OnGenerateHLUCs(object obj)
        {
            try
            {
                // Workaround um Dynamic Binder Exception zu verhindern.
                // Wahrscheinlich nicht mehr notwendig mit EA 9.3
                try
                {
                    // Reading Models once touches the repository before the real work; the value
                    // read is discarded.
                    var tempObj = App.Repository.Models;
                }
                catch (Exception ex)
                {
                    // A failure here is only shown to the user. It does not stop the generation
                    // below and never reaches the outer catch and Logger.
                    MessageBox.Show("Dynamic Binder Exception: " + ex.Message);
                }

                    App.Repository.BatchAppend = true;
                    // Flag true with BusinessUseCase as the element type.
                    var modelTrans = new ModelTransFrom(App.Repository, TELTETIXMatrixTypes.None, true, ElementTypes.BusinessUseCase);
                    modelTrans.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Error(String.Format("!! Exception at OnGenerateHLUCs: {0} !!", ex.Message), true);
            }
            finally
            {
                App.Repository.BatchAppend = false;
            }
        }

        private void OnGeneratePUCs(object obj)
        {
            try
            {
                App.Repository.BatchAppend = true;
                // Same form as above, with flag true and HighLevelUseCase as the element type.
                var modelTrans = new ModelTransFrom(App.Repository, TELTETIXMatrixTypes.None, true, ElementTypes.HighLevelUseCase);
                modelTrans.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Error(String.Format("!! Exception at OnGeneratePUCs: {0} !!", ex.Message), true);
            }
            finally
            {
                App.Repository.BatchAppend = false;
            }
        }

        /// <summary>
        /// Generates the proper layer out of a given TELTETIX plane
        /// </summary>
        /// <param name="obj">Not used</param>
        private void OnGenerateProperLayer(object obj)
        {
            try
            {
                    App.Repository.BatchAppend = true;
                    // The command parameter must be a non-empty string; anything else ends the
                    // call with no change, while finally still resets BatchAppend.
                    var layerParameter = obj as string;
                    if (string.IsNullOrEmpty(layerParameter))
                        return;

                    int convertedValue;
                    // The parameter is the numeric value of TELTETIXMatrixTypes as a string; for
                    // example "2" selects BusinessLayer and "0" selects None.
                    if (!int.TryParse(layerParameter, out convertedValue))
                        return;

                    // Without an active diagram there is nothing to place a matrix on, so the call
                    // ends here.
                    var diag = App.Repository.GetCurrentDiagram();
                    if (diag == null)
                        return;

                    var matrixType = (TELTETIXMatrixTypes)convertedValue;
                    // None leaves the layer open, so the user picks it in SelectMatrixForm. Cancel
                    // aborts before anything changes; any other dialog result takes the form's
                    // MatrixType.
                    if (matrixType == TELTETIXMatrixTypes.None)
                    {
                        using (var selMatrixForm = new SelectMatrixForm())
                        {
                            if (selMatrixForm.ShowDialog() == DialogResult.Cancel) return;
                            matrixType = selMatrixForm.MatrixType;
                        }
                    }

                    //Check if there is a matrix on the active diagram
                    var diagramMatrixType = MatrixLogic.CheckForExistingMatrix(App.Repository, diag.DiagramGUID);
                    // None from CheckForExistingMatrix means the diagram holds no matrix yet, so
                    // the prompt is skipped and creation follows.
                    if (diagramMatrixType != TELTETIXMatrixTypes.None)
                    {
                        string matrixTypeReplace;
                        _matrixTypeClearname.TryGetValue(diagramMatrixType, out matrixTypeReplace);
                        string mtxType;
                        _matrixTypeClearname.TryGetValue(matrixType, out mtxType);
                        // Both names must resolve. Example: with an existing BusinessLayer matrix
                        // and FunctionLayer chosen, the user is asked to replace 'Business Layer'
                        // with 'Function Layer'; No aborts and Yes removes the old matrix first. A
                        // type without a name, such as a number outside the enum, skips both the
                        // prompt and the removal and goes straight to creation.
                        if (!string.IsNullOrEmpty(matrixTypeReplace) && !string.IsNullOrEmpty(mtxType))
                        {
                            var sb = new StringBuilder();
                            sb.AppendLine(string.Format("This Diagram already has an active '{0}' Matrix!", matrixTypeReplace));
                            sb.AppendLine(string.Format("Should it be replaced by a new '{0}' Matrix?", mtxType));

                            if(MessageBox.Show(sb.ToString(), "Generate Plane", MessageBoxButton.YesNo) == MessageBoxResult.No)
                                return;

                            // Removal takes both the numeric ID and the GUID of the diagram.
                            MatrixLogic.RemoveExistingMatrixFromDiagram(App.Repository, diag.DiagramID, diag.DiagramGUID);
                        }
                    }

                    // Dirty Hack: Diagramm muss neu geladen werden, damit das bei einem vorhanden
                    // Diagramm erkennbar ist. Bei einem neuen Diagramm kann dient OpenDiagram 
                    // zum aktivieren des Diagramms.
                    App.Repository.CloseDiagram(diag.DiagramID);
                    MatrixLogic.CreateMatrixInDiagram(App.Repository, diag, matrixType);
                    App.Repository.OpenDiagram(diag.DiagramID);
            }
            catch (Exception ex)
            {
                Logger.Error(String.Format("!! Exception at OnGenerateProperLayer: {0} !!", ex.Message), true);
            }
            finally
            {
                // Also runs after each early return above, so BatchAppend is reset on those paths
                // too.
                App.Repository.BatchAppend = false;
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Backing fields for ShowExplanationChapter, AddIn and IsRepositoryOpen.
        /// </summary>
        private string _showExplanationChapter;
        private Addin _addIn;
        private bool _isRepositoryOpen;

        #endregion
    }
}
