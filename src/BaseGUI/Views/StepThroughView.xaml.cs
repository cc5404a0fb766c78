using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;

using BrilaRa.BaseGUI.ViewModels;

namespace BrilaRa.BaseGUI.Views
{
    public partial class StepThroughView : UserControl
    {
        private StepThroughViewModel _viewModel;

        public StepThroughView()
        {
            InitializeComponent();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Expands only the chapter whose x:Name equals ShowExplanationChapter and collapses
            // the rest; a name matching no item collapses all.
            if (propertyChangedEventArgs.PropertyName == "ShowExplanationChapter" &&
                _viewModel != null)
            {
                // Change the Visibility of the TreeViewItem according to the chapter
                // Collapse all in other case
                foreach (TreeViewItem explanationChapter in ExplanationChapters.Items)
                {
                    explanationChapter.IsExpanded = explanationChapter.Name == _viewModel.ShowExplanationChapter;
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The host sets DataContext before loading; a null one leaves the view without change
            // notifications. Loaded fires again when the view is shown again, so the earlier
            // subscription is removed first.
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnPropertyChanged;
            }
            _viewModel = (StepThroughViewModel)DataContext;

            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnPropertyChanged;
            }
        }
    }
}
