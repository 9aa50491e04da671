/*
 * Code-behind for a user control that fills the region dropdown whenever a country is chosen. The
 * constructor resolves a basic-data service from the Ninject kernel. The country handler asks that
 * service for the country's regions, binds them to cmbRegion, picks one, and copies the list and
 * the choice into the BasicDetailsViewModel held in DataContext. Any exception in the handler is
 * logged and swallowed, so a failed step leaves the remaining region state as it was.
 */
using ClientApp.NinjectModules;
using Ninject;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace ClientApp.View
{
    /// <summary>
    /// Interaction logic for ClubDetailsView.xaml
    /// </summary>
    public partial class ClubDetailsView : UserControl
    {
        public Applications.Services.IBasicDataService _basicDataService;
        public ClubDetailsView()
        {
            // Resolved before InitializeComponent, so the service is already set when any event
            // wired up by the XAML first runs.
            this._basicDataService = NinjectBootstrapper.GetConfiguredKernel().Get<Applications.Services.IBasicDataService>();
            InitializeComponent();

        }

        private static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Occurs on every combobox selection change event for country 
        /// We can perform opertions like getting region list using Webservice.
        /// </summary>
        /// <param name="sender">Object is holding the sender information.</param>
        /// <param name="e">Holds the event arguments.</param>
        private void cmbCountry_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A direct cast, so a selected item that is not a Countries throws and is logged
                // by the outer catch.
                Countries selectedCountry = (Countries)this.cmbCountry.SelectedItem;

                if (selectedCountry != null)
                {
                    int selectedColorItemIndex = selectedCountry.Id;

                    BasicDetailsViewModel basicDataViewModel = (BasicDetailsViewModel)DataContext;


                    // Ids of zero or less leave the region dropdown untouched.
                    if (selectedColorItemIndex > 0)
                    {
                        List<Applications.DTO.CountryDTO> values = _basicDataService.GetRegionListWithLanguage(selectedColorItemIndex);
                        // A non-empty list enables the region box. An empty list is still bound so
                        // old regions disappear, and the box is disabled.
                        if (values.Count != 0)
                        {
                            this.cmbRegion.IsEnabled = true;


                            this.cmbRegion.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding { Source = values });
                            try
                            {
                                // Finds the position of the region whose Id equals the view
                                // model's RegionId. First throws when none matches, and the catch
                                // then falls back to the first region.
                                int regionIndex = values.Select((x, i) => new { x, i }).First(y => y.x.Id == basicDataViewModel.RegionId).i;
                                cmbRegion.SelectedIndex = regionIndex;

                            }
                            catch
                            {
                                cmbRegion.SelectedIndex = 0;

                            }


                        }
                        else
                        {
                            this.cmbRegion.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding { Source = values });
                            cmbRegion.IsEnabled = false;

                        }

                        if (cmbRegion.IsEnabled)
                        {
                            int defaultRegion = values[0].Id;
                            // Before the country box is loaded, a positive saved RegionId wins.
                            // After loading, a country change resets to the first region. Example:
                            // with RegionId 7, region 7 is chosen during load and values[0]
                            // afterwards.
                            if (!cmbCountry.IsLoaded)
                            {
                                if (basicDataViewModel.RegionId > 0)
                                    defaultRegion = basicDataViewModel.RegionId;
                                else
                                    defaultRegion = values[0].Id;

                            }
                            basicDataViewModel.RegionsList = values.Select(x => new Countries() { Id = x.Id, CountryName = x.CountryName, RegionId = x.RegionId }).ToList();
                            if (basicDataViewModel.RegionsList.Count > 0)
                            {
                                basicDataViewModel.RegionCollection = new System.Collections.ObjectModel.ObservableCollection<Countries>(basicDataViewModel.RegionsList);
                                // Single throws unless exactly one region has defaultRegion as its
                                // Id. The outer catch then logs it, and SelectedRegion keeps its
                                // old value.
                                basicDataViewModel.SelectedRegion = basicDataViewModel.RegionsList.Single(x => x.Id == defaultRegion);
                            }
 
                        }



                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex, "Welcome Page Country Dropdown Change!");
            }


        }

    }
}
