/*
 * Maps a RightPaneType to the settings control for the right-hand area. Each control is created
 * lazily, and later calls return the same instance.
 */
using System.Windows.Controls;

namespace RenraTra
{
    class RightPaneFactory
    {
        /// <summary>
        /// These fields are static, so the cache is shared by every RightPaneFactory instance. Each
        /// pane is built at most once per process and keeps its control state between switches.
        /// </summary>
        static AsfSettingUI AsfPaneInstance;
        static EaeSettingUI EaePaneInstance;
        static SaeMaxSettingUI SaeMaxPaneInstance;
        static SaeSettingUI SaePaneInstance;
        static AsfCvSettingUI AsfCvPaneInstance;

        /// <summary>
        /// Any type without a case below returns null, which callers must handle.
        /// </summary>
        public UserControl createRightPane(RightPaneType type)
        {
            switch(type)
            {
                case RightPaneType.ASF:
                    return createAsfPane();

                case RightPaneType.EAE:
                    return createEaePane();

                case RightPaneType.SAE:
                    return createSaePane();

                case RightPaneType.ASFCV:
                    return createAsfCvPane();

                default:
                    return null;
            }
        }

        UserControl createAsfPane()
        {
            if (AsfPaneInstance == null)
            {
                AsfPaneInstance = new AsfSettingUI();
            }
            return AsfPaneInstance;
        }

        UserControl createEaePane()
        {
            if (EaePaneInstance == null)
            {
                EaePaneInstance = new EaeSettingUI();
            }
            return EaePaneInstance;
        }

        UserControl createSaePane()
        {
            // Machines that support SAE get its full pane, the others the maximizer switch alone.
            if (RegistrySetting.GetSaeSupportFlag())
            {
                // The SAE and maximizer panes are cached separately. The support flag is read on
                // every call, so the choice follows the registry value at the time of the call.
                if (SaePaneInstance == null)
                {
                    SaePaneInstance = new SaeSettingUI();
                }
                return SaePaneInstance;
            }
            if (SaeMaxPaneInstance == null)
            {
                SaeMaxPaneInstance = new SaeMaxSettingUI();
            }
            return SaeMaxPaneInstance;
        }

        UserControl createAsfCvPane()
        {
            if (AsfCvPaneInstance == null)
            {
                AsfCvPaneInstance = new AsfCvSettingUI();
            }
            return AsfCvPaneInstance;
        }
    }
}
