/*
 * COM-visible WinForms control that hosts the WPF step-through view and gives it a view model
 * created at construction; the host's Repository and AddIn setters pass their values on to that
 * view model.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

using EA;
using BrilaRa.BaseGUI.ViewModels;

namespace BrilaRa.BaseGUI
{
    [Guid("C0B1B4EE-177E-31FD-BB7B-0F5A337C5E28")]
    [ComVisible(true)]
    public partial class StepThroughDockable : UserControl
    {
        private readonly StepThroughViewModel _stepThroughViewModel;
        
        public Repository Repository
        {
            set
            {
                if (_stepThroughViewModel != null)
                {
                    // Only the repository's App object is kept; the repository itself is not
                    // stored.
                    _stepThroughViewModel.App = value.App;
                }
            }
        }

        public Addin AddIn
        {
            set
            {
                if (_stepThroughViewModel != null)
                {
                    _stepThroughViewModel.AddIn = value;
                }
            }
        }

        public StepThroughDockable()
        {
            // Must run first, since it creates stepThroughView, which gets its DataContext below.
            InitializeComponent();

            // Create VMs here
            _stepThroughViewModel = new StepThroughViewModel();

            // Set DataContexts here
            stepThroughView.DataContext = _stepThroughViewModel;
        }

        private void StepThroughDockable_Load(object sender, System.EventArgs e)
        {
        }
    }
}
