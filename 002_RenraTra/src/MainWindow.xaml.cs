using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Windows;
using System.Windows.Controls;

namespace RenraTra
{
    /// <summary>
    /// The menu of the features whose driver components are present, and the pane of the chosen one.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly RightPaneFactory paneFactory = new RightPaneFactory();

        public MainWindow()
        {
            InitializeComponent();

            var menu = new List<AudioMenuList>();
            if (ApoChecker.isAudioSourceFilteringApoPresent() && RegistrySetting.GetAsfSupportFlag())
            {
                // The clear voice pane is shown where the driver has a clear voice value.
                RightPaneType asfType = RegistrySetting.GetCvRegValue(RegistrySetting.RegCvEnableDisable) != RegistrySetting.NotRegValue
                    ? RightPaneType.ASFCV : RightPaneType.ASF;
                menu.Add(new AudioMenuList(asfType, Properties.Resources.Asf_Name));
            }
            if (ApoChecker.isEarphoneAudioEnhancementApoPresent())
            {
                menu.Add(new AudioMenuList(RightPaneType.EAE, Properties.Resources.Eae_Name));
            }
            if (ApoChecker.isSpeakerAudioEnhancementApoPresent())
            {
                menu.Add(new AudioMenuList(RightPaneType.SAE, Properties.Resources.Sae_Name));
            }

            if (menu.Count == 0)
            {
                ErrorProc.ErrorMessageShow(Properties.Resources.Not_Apo);
                Application.Current.Shutdown();
                return;
            }
            MenuList.ItemsSource = menu;
            MenuList.SelectedIndex = 0;
        }

        private void MenuList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var entry = MenuList.SelectedItem as AudioMenuList;
            if (entry != null)
            {
                RightPane.Content = paneFactory.createRightPane(entry.Type);
            }
        }

        private void DtsButton_Click(object sender, RoutedEventArgs e)
        {
            string path = ConfigurationManager.AppSettings["DtsAppPath"];
            if (AppLaunch.FindApp(path))
            {
                AppLaunch.LaunchAsNormalUser(path);
            }
            else
            {
                ErrorProc.ErrorMessageShow(Properties.Resources.Not_DTS_Shortcut);
            }
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            AsfCvSettingUI.AsfCvDisableClose();
        }
    }
}
