/*
 * Holds the branding and window options that the main windows read: icons, title and about images,
 * default sizes, and flags such as free software and video. The private constructor fills the icon
 * and image properties from embedded resources, sets the window control mode to Min and the
 * new-button style to Type1, and then runs ConfigSQL.InitConfig, so every construction also
 * triggers that setup. Each Get accessor returns the assigned icon or image and falls back to the
 * matching embedded resource when the property has been set to null, so those accessors never
 * return null. A static key string is shared by all users of the type; outside code can write it
 * but cannot read it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataLoading;
using _fenmeVikDB.DAL;
using _fenmeVikDB.Model;
using _lorlaLor.Handle;
using _lorlaLor;
using ePhotoMaker;
using Microsoft.Win32;

namespace _fenmeVik_Configuration
{
    public class WindowConfig
    {
        // Fields
        private DataSetLoader dataSetLoader;
        private static WindowConfig instance = null;
        /// <summary>
        /// Per-window-type boolean flags; created empty by the constructor and replaceable only
        /// from inside the class.
        /// </summary>
        private Dictionary<WondowConfigType, bool> windowsDic;
        /// <summary>
        /// Backing store for m_key, common to every instance; the static constructor sets it to
        /// empty again before the type is first used.
        /// </summary>
        private static string key = "";
        private NewButtonConfigType newButtonType;
        private WondowConfigType controlWindows;
        private bool startForm;
        private bool previewShow;
        private Icon iconMain;
        private Icon iconClient;
        private Image imageAppName;
        private Image bicIcoImage;
        private Image aboutImage;
        private Image appBigNameImage;
        private bool freeSoftware;
        private bool haveVideo;
        private Size appDefaultSize;
        private Size newButtonSize;

        // Methods
        static WindowConfig()
        {
            m_key = "";
        }

        public static WindowConfig CreateWindowConfig()
        {
            if (instance == null)
                instance = new WindowConfig();
            return instance;
        }

        /// <summary>
        /// Private, so instances can only be made inside the class; because the images are assigned
        /// here, the Get fallbacks only come into play after a caller assigns null to a property.
        /// </summary>
        private WindowConfig()
        {
            this.WindowsDic = new Dictionary<WondowConfigType, bool>();
            this.IconMain = Config.Properties.Resources.mojing_main;
            this.IconClient = Config.Properties.Resources.mojing_client;
            this.BicIcoImage = Config.Properties.Resources.mojing_big;
            this.AboutImage = Config.Properties.Resources.mojing_about;
            this.AppBigNameImage = Config.Properties.Resources.mojing_bigname;
            this.ControlWindows = WondowConfigType.Min;
            this.StartForm = false;
            this.NewButtonType = NewButtonConfigType.Type1;
            // Runs on every construction, after all defaults above are in place.
            ConfigSQL.InitConfig();
        }
        #region 外化主界面Logo,软件大标题,关于窗口标题
        public Icon GetMainFormIcon()
        {
            if (IconMain != null) return IconMain;
            else return Config.Properties.Resources.mojing_main;
        }
        public Icon GetClientFormIcon()
        {
            if (IconClient != null) return IconClient;
            else return Config.Properties.Resources.mojing_client;
        }
        public Bitmap GetSoftwareTop()
        {
            // The stored Image is cast to Bitmap, so assigning a non-Bitmap Image such as a
            // Metafile to AppBigNameImage makes this throw InvalidCastException; the same holds
            // for the two accessors below.
            if (AppBigNameImage != null) return (Bitmap)AppBigNameImage;
            else return Config.Properties.Resources.mojing_bigname;
        }
        public Bitmap GetSoftwareBig()
        {
            if (BicIcoImage != null) return (Bitmap)BicIcoImage;
            else return Config.Properties.Resources.mojing_big;
        }
        public Bitmap GetAboutImage()
        {
            if (AboutImage != null) return (Bitmap)AboutImage;
            else return Config.Properties.Resources.mojing_about;
        }
        public Bitmap GetSoftwareIcoImage()
        {
            return Config.Properties.Resources.ico_mojing;//这可是放在桌面的快捷方式图标了，所以不能动态修改
        }
        #endregion
        public Dictionary<WondowConfigType, bool> WindowsDic
        {
            get { return windowsDic; }
            private set { windowsDic = value; }
        }

        /// <summary>
        /// The public setter and private getter let outside code replace the shared key but never
        /// read it back; the value lives in the static key field.
        /// </summary>
        public static string m_key
        {
            private get { return key; }
            set { key = value; }
        }
        #region 解决界面授权限制
        /// <summary>
        /// Starts as Type1 from the constructor and can be changed by any caller.
        /// </summary>
        public NewButtonConfigType NewButtonType
        {
            get { return newButtonType; }
            set { newButtonType = value; }
        }
        /// <summary>
        /// Fixed to Min by the constructor; only the class itself can change it.
        /// </summary>
        public WondowConfigType ControlWindows
        {
            get { return controlWindows; }
            private set { controlWindows = value; }
        }
        public bool StartForm
        {
            get { return startForm; }
            set { startForm = value; }
        }

        public bool PreviewShow
        {
            get { return previewShow; }
            set { previewShow = value; }
        }
        public Icon IconMain
        {
            get { return iconMain; }
            set { iconMain = value; }
        }

        public Icon IconClient
        {
            get { return iconClient; }
            set { iconClient = value; }
        }

        /// <summary>
        /// The constructor never sets this image, and unlike the others no Get accessor falls back
        /// for it, so it stays null until assigned.
        /// </summary>
        public Image ImageAppName
        {
            get { return imageAppName; }
            set { imageAppName = value; }
        }
        public Image BicIcoImage
        {
            get { return bicIcoImage; }
            set { bicIcoImage = value; }
        }
        public Image AboutImage
        {
            get { return aboutImage; }
            set { aboutImage = value; }
        }
        public Image AppBigNameImage
        {
            get { return appBigNameImage; }
            set { appBigNameImage = value; }
        }
        public bool FreeSoftware
        {
            get { return freeSoftware; }
            set { freeSoftware = value; }
        }
        public bool HaveVideo
        {
            get { return haveVideo; }
            set { haveVideo = value; }
        }
        /// <summary>
        /// Not set by the constructor, so it stays Size.Empty (0×0) until a caller assigns it;
        /// NewButtonSize below behaves the same.
        /// </summary>
        public Size AppDefaultSize
        {
            get { return appDefaultSize; }
            set { appDefaultSize = value; }
        }

        public Size NewButtonSize
        {
            get { return newButtonSize; }
            set { newButtonSize = value; }
        }
        #endregion
        public bool NeedReg()
        {
            return !FreeSoftware;
            
        }

        public bool ShowVideo()
        {
            return HaveVideo;


        }

    }
 }
