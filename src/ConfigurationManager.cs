/*
 * Holds the application's settings in shared static fields. LoadConfig fills them from the XML
 * file beside the executing assembly, and SaveConfig writes part of them back. LoadConfig must run
 * before anything reads the settings or sets ConnectionType, because that setter walks the proxy
 * list LoadConfig builds. Most properties are plain get/set wrappers over those fields, so a
 * setter change is seen app-wide at once but reaches the file only when SaveConfig is called.
 * ValidateConfig checks that a business unit id and a non-empty location alias are present.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.IO;

namespace Elsazo.CF.MatrixMobileXDock {
  public class ConfigurationManager {

    /// <summary>
    /// Members carry explicit values, so casting one to int gives that number rather than its
    /// position; for example, MASTER_SCAN gives 468.
    /// </summary>
    public enum AuditActionsTypeCode {
      PACKAGE_ADDED_TO_PALLET = 465,
      PACKAGE_REMOVED_FROM_PALLET = 466,
      PACKAGE_MOVED_TO_PALLET = 467,
      MASTER_SCAN = 468
    }

    /// <summary>
    /// WARN is the value m_mixedMasterConsol starts with. LoadConfig does not read this setting, so
    /// it changes only through MixedMasterConsol.
    /// </summary>
    public enum MIXED_MASTER_CONSOL {
      WARN,
      ALLOW,
      DENY
    };

    /// <summary>
    /// SaveConfig writes the member name, such as "MASTER", into the file, and LoadConfig parses it
    /// back ignoring case. Renaming a member therefore makes files written earlier fail to load.
    /// </summary>
    public enum RECEIPT_VIEW_MODE {
      SHIPMENT,
      MASTER
    };

    /// <summary>
    /// Stored by name in the same way for both ReceiptScanStyle and ConsolScanStyle. An empty or
    /// missing element in the file keeps CLASSIC.
    /// </summary>
    public enum SCAN_STYLE {
      CLASSIC,
      ONDEMAND
    };

    /// <summary>
    /// Null means no business unit is set. LoadConfig leaves it null when the element is empty or
    /// missing, and ValidateConfig rejects null.
    /// </summary>
    private static int? m_buId = null;
    private static string m_locationAlias = null;
    /// <summary>
    /// Filled only from a required element, since LoadConfig throws when RemoteHostTimeout is
    /// missing; DownloadDays below is handled the same way.
    /// </summary>
    private static int m_remoteHostTimeout;
    private static string m_scanWaveFile = null;
    private static string m_sucessScanWaveFile = null;
    private static string m_failScanWaveFile = null;
    private static string m_masterPreamble = null;
    private static MIXED_MASTER_CONSOL m_mixedMasterConsol = MIXED_MASTER_CONSOL.WARN;
    private static bool m_allowAdHocPackages = false;
    private static int m_downloadDays;
    private static RECEIPT_VIEW_MODE m_receiptViewMode = RECEIPT_VIEW_MODE.SHIPMENT;
    private static bool m_showDiagnostics = false;
    private static bool m_logMissingLabels = false;
    private static string m_connectionType = null;
    private static bool m_packageNotReceivedVisibility = false;
    private static bool m_warnOnScan = false;
    private static bool m_warnOnUpload = false;

    /// <summary>
    /// Built by LoadConfig from the ProxyConfigurations section. It stays null until then, which
    /// makes the ConnectionType setter throw.
    /// </summary>
    private static ProxyConfiguration[] m_proxyConfigurations = null;

    /// <summary>
    /// Picked from m_proxyConfigurations by connection type name. LoadConfig falls back to the
    /// first entry when no name matches.
    /// </summary>
    private static ProxyConfiguration m_selectedProxyConfiguration = null;

    private static SCAN_STYLE m_receiptScanStyle = SCAN_STYLE.CLASSIC;
    private static SCAN_STYLE m_consolScanStyle = SCAN_STYLE.CLASSIC;

    // Properties
    public static int? BusinessUnitId
    {
      // returns business unit id from config
      get { return m_buId; }
      set { m_buId = value; }
    }

    public static string LocationAlias
    {
      // returns location alias from config
      get { return m_locationAlias; }
      set { m_locationAlias = value; }
    }

    public static int RemoteHostTimeout
    {
      // returns remote host timeout from config
      get { return m_remoteHostTimeout; }
      set { m_remoteHostTimeout = value; }
    }

    public static string ScanWaveFile
    {
      // returns scan wave file from config
      get { return m_scanWaveFile; }
      set { m_scanWaveFile = value; }
    }

    public static string SuccessScanWaveFile
    {
      get
      {
        return m_sucessScanWaveFile;
      }
      set
      {
        m_sucessScanWaveFile = value;
      }
    }

    public static string FailScanWaveFile
    {
      get
      {
        return m_failScanWaveFile;
      }
      set
      {
        m_failScanWaveFile = value;
      }
    }

    public static ProxyConfiguration[] ProxyConfigurations
    {
      get
      {
        return m_proxyConfigurations;
      }
    }

    public static ProxyConfiguration SelectedProxyConfiguration
    {
      get
      {
        return m_selectedProxyConfiguration;
      }
    }

    
    public static string MasterPreamble
    {
      get
      {
        return m_masterPreamble;
      }
      set
      {
        m_masterPreamble = value;
      }
    }

    public static MIXED_MASTER_CONSOL MixedMasterConsol
    {
      get
      {
        return m_mixedMasterConsol;
      }
      set
      {
        m_mixedMasterConsol = value;
      }
    }

    public static bool AllowAdHocPackages
    {
      get
      {
        return m_allowAdHocPackages;
      }
      set
      {
        m_allowAdHocPackages = value;
      }
    }

    public static int DownloadDays
    {
      get
      {
        return m_downloadDays;
      }
      set
      {
        m_downloadDays = value;
      }
    }

    public static RECEIPT_VIEW_MODE ReceiptViewMode
    {
      get
      {
        return m_receiptViewMode;
      }
      set
      {
        m_receiptViewMode = value;
      }
    }
    public static bool ShowDiagnostics
    {
      get
      {
        return m_showDiagnostics;
      }
      set
      {
        m_showDiagnostics = value;
      }
    }

    public static bool LogMissingLabels
    {
      get
      {
        return m_logMissingLabels;
      }
      set
      {
        m_logMissingLabels = value;
      }
    }

    public static SCAN_STYLE ReceiptScanStyle
    {
      get
      {
        return m_receiptScanStyle;
      }
      set
      {
        m_receiptScanStyle = value;
      }
    }

    public static SCAN_STYLE ConsolScanStyle
    {
      get
      {
        return m_consolScanStyle;
      }
      set
      {
        m_consolScanStyle = value;
      }
    }

    public static string ConnectionType
    {
      get
      {
        return m_connectionType;
      }
      set
      {
        m_connectionType = value;
        // The field is stored before the lookup. A value other than the three names, or one with
        // no matching proxy entry, is still kept, while the earlier selected proxy stays in place.
        if (value != null)
        {
          switch (value)
          {
            case "Internet":
              // The loop runs over m_proxyConfigurations with no null check, so LoadConfig must
              // have run first. It does not stop at a match, so if two entries share a name, the
              // last one is selected.
              foreach (var proxyConfig in m_proxyConfigurations)
              {
                if (proxyConfig.Name == "Internet")
                  m_selectedProxyConfiguration = proxyConfig;
              }
              break;
            case "Extranet":
              foreach (var proxyConfig in m_proxyConfigurations)
              {
                if (proxyConfig.Name == "Extranet")
                  m_selectedProxyConfiguration = proxyConfig;
              }
              break;
            case "Intranet":
              foreach (var proxyConfig in m_proxyConfigurations)
              {
                if (proxyConfig.Name == "Intranet")
                  m_selectedProxyConfiguration = proxyConfig;
              }
              break;
          }
        }
      }
    }

    public static bool PackageNotReceivedVisibility
    {
      get
      {
        return m_packageNotReceivedVisibility;
      }
      set
      {
        m_packageNotReceivedVisibility = value;
      }
    }

    public static bool WarnOnScan
    {
      get
      {
        return m_warnOnScan;
      }
      set
      {
        m_warnOnScan = value;
      }
    }

    public static bool WarnOnUpload
    {
      get
      {
        return m_warnOnUpload;
      }
      set
      {
        m_warnOnUpload = value;
      }
    }

    // initialize config
    public static void LoadConfig() {
      // The settings file is the executing assembly's path with ".config" appended, so App.exe
      // reads App.exe.config. LoadConfig and SaveConfig must build this path the same way.
      XmlDocument doc = new XmlDocument();

      // load the config file for the application
      string localFile = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath + ".config";
      if (!File.Exists(localFile)) {
        throw new ApplicationException(string.Format("File not found: Unable to initialize application.\n{0}", localFile));
      }
      doc.Load(localFile);

      // Values are gathered in locals and copied to the static fields only at the end. If any
      // check below throws, the earlier settings stay as they were, except m_proxyConfigurations,
      // which is assigned before its own check.
      int? buId = null;
      string locationAlias = null;
      // int.MinValue marks not found for the two required integers. A file holding that exact
      // number is treated as missing and throws too.
      int remoteHostTimeout = int.MinValue;
      bool useExtranetConnection = false;
      string scanWaveFile = null;
      string sucessScanWaveFile = null;
      string failScanWaveFile = null;
      int downloadDays = int.MinValue;
      RECEIPT_VIEW_MODE receiptViewMode = RECEIPT_VIEW_MODE.SHIPMENT;
      bool showDiagnostics = false;
      bool logMissingLabels = false;
      string connectionType = null;
      SCAN_STYLE receiptScanStyle = SCAN_STYLE.CLASSIC;
      SCAN_STYLE consolScanStyle = SCAN_STYLE.CLASSIC;

      // grab business unit id
      XmlNodeList elemList = null;
      // GetElementsByTagName searches the whole document, and each loop here breaks after the
      // first match, so only the first element of a given name in document order counts. An empty
      // element leaves buId null; non-numeric text makes int.Parse throw FormatException.
      elemList = doc.GetElementsByTagName("BusinessUnitId");
      foreach(XmlNode node in elemList) {
        if (node.InnerText != string.Empty) {
          buId = int.Parse(node.InnerText);
        }
        break;
      }

      // grab location alias
      elemList = doc.GetElementsByTagName("LocationAlias");
      foreach(XmlNode node in elemList) {
        locationAlias = node.InnerText;
        break;
      }
      // Only a missing element throws. An empty LocationAlias element yields an empty string,
      // which passes here but later fails ValidateConfig.
      if (locationAlias == null) {
        throw new ApplicationException("Default Location Alias not found in MatrixMobileConsol.exe.config.\nUnable to initialize application.");
      }

      // grab remote host timeout
      elemList = doc.GetElementsByTagName("RemoteHostTimeout");
      foreach (XmlNode node in elemList) {
        // There is no empty check here, unlike BusinessUnitId. An empty element makes
        // Convert.ToInt32 throw FormatException instead of reaching the not-found message.
        remoteHostTimeout = Convert.ToInt32(node.InnerText);
        break;
      }
      if (remoteHostTimeout == int.MinValue) {
        throw new ApplicationException("RemoteHostTimeout not found in MatrixMobileConsol.exe.config.\nUnable to initialize application.");
      }

      // grab useExtranetConnection        
      elemList = doc.GetElementsByTagName("UseExtranetConnection");
      foreach (XmlNode node in elemList) {
        if (node.InnerText != string.Empty) {
          useExtranetConnection = bool.Parse(node.InnerText);
        }
        break;
      }

      // grab the scanWavFile config value
      elemList = doc.GetElementsByTagName("ScanWaveFile");
      foreach (XmlNode node in elemList) {
        scanWaveFile = node.InnerText;
        break;
      }
      // The three wave file settings must exist as elements but may be empty; only their absence
      // throws.
      if (scanWaveFile == null) {
        throw new ApplicationException("ScanWaveFile not found in MatrixMobileConsol.exe.config.\nUnable to initialize application.");
      }

      elemList = doc.GetElementsByTagName("SuccessScanWaveFile");
      foreach (XmlNode node in elemList)
      {
        sucessScanWaveFile = node.InnerText;
        break;
      }
      if (sucessScanWaveFile == null)
      {
        throw new ApplicationException("Success Scan Wave File not found in MatrixMobileConsol.exe.config.\nUnable to initialize application.");
      }

      elemList = doc.GetElementsByTagName("FailScanWaveFile");
      foreach (XmlNode node in elemList)
      {
        failScanWaveFile = node.InnerText;
        break;
      }
      if (failScanWaveFile == null)
      {
        throw new ApplicationException("Fail Scan Wave File not found in MatrixMobileConsol.exe.config.\nUnable to initialize application.");
      }

      // grab download days's value
      elemList = doc.GetElementsByTagName("DownloadDays");
      foreach (XmlNode node in elemList) {
        downloadDays = Convert.ToInt32(node.InnerText);
        break;
      }
      if (downloadDays == int.MinValue) {
        throw new ApplicationException("DownloadDays not found in MatrixMobileConsol.exe.config.\nUnable to initialize application.");
      }

      // grab the receipt view mode
      elemList = doc.GetElementsByTagName("ReceiptViewMode");
      foreach (XmlNode node in elemList) {
        // Parsing ignores case, so "master" and "MASTER" both give MASTER. Empty or unknown text
        // throws ArgumentException because there is no empty check, and a missing element keeps
        // SHIPMENT.
        receiptViewMode = (RECEIPT_VIEW_MODE)Enum.Parse(typeof(RECEIPT_VIEW_MODE), node.InnerText, true);
        break;
      }

      // grab the showDiagnostics value
      elemList = doc.GetElementsByTagName("ShowDiagnostics");
      foreach (XmlNode node in elemList) {
        // bool.Parse accepts true or false in any case and throws on empty text. A missing element
        // leaves the flag false; LogMissingLabels below works the same way.
        showDiagnostics = bool.Parse(node.InnerText);
        break;
      }

      // grab the logMissingLabels value
      elemList = doc.GetElementsByTagName("LogMissingLabels");
      foreach (XmlNode node in elemList) {
        logMissingLabels = bool.Parse(node.InnerText);
        break;
      }

      // grab the connectionType
      elemList = doc.GetElementsByTagName("ConnectionType");
      foreach (XmlNode node in elemList) {
        // Empty text leaves connectionType null, which skips the name match below and falls back
        // to the first proxy entry.
        if (node.InnerText != string.Empty) {
          connectionType = node.InnerText;
        }
        break;
      }

      //grab the receipt scan style
      elemList = doc.GetElementsByTagName("ReceiptScanStyle");
      foreach (XmlNode node in elemList)
      {
        if (node.InnerText != string.Empty)
        {
          receiptScanStyle = (SCAN_STYLE)Enum.Parse(typeof(SCAN_STYLE), node.InnerText, true);
        }
        break;
      }

      //grab the consol scan style
      elemList = doc.GetElementsByTagName("ConsolScanStyle");
      foreach (XmlNode node in elemList)
      {
        if (node.InnerText != string.Empty)
        {
          consolScanStyle = (SCAN_STYLE)Enum.Parse(typeof(SCAN_STYLE), node.InnerText, true);
        }
        break;
      }

      // SelectSingleNode with a bare name looks only at direct children of the root element,
      // unlike the whole-document tag searches above.
      var proxyConfigSection = doc.DocumentElement.SelectSingleNode("ProxyConfigurations");

      if (proxyConfigSection == null)
      {
          throw new ApplicationException("ProxyConfigurations section not found in MatrixMobileAdHocConsol.exe.config.\nUnable to initialize application.");
      }

      // load proxy configs from config file
      m_proxyConfigurations = ProxyConfigurationSectionHandler.ReadConfiguration(proxyConfigSection);

      // ReadConfiguration returns null for any parse failure and an empty array when the section
      // has no ProxyConfiguration children. Both cases end here.
      if (m_proxyConfigurations == null ||
          m_proxyConfigurations.Length == 0)
      {
          throw new ApplicationException("No proxy configuratinos were loaded from MatrixMobileAdHocConsol.exe.config.\nUnable to initialize application.");
      }

      // Repeats the ConnectionType setter's matching: an entry whose Name equals the connection
      // type is selected, and the last one wins when names repeat.
      if (connectionType != null)
      {
          switch (connectionType)
          {
              case "Internet":
                  foreach (var proxyConfig in m_proxyConfigurations)
                  {
                      if (proxyConfig.Name == "Internet")
                          m_selectedProxyConfiguration = proxyConfig;
                  }
                  break;
              case "Extranet":
                  foreach (var proxyConfig in m_proxyConfigurations)
                  {
                      if (proxyConfig.Name == "Extranet")
                          m_selectedProxyConfiguration = proxyConfig;
                  }
                  break;
              case "Intranet":
                  foreach (var proxyConfig in m_proxyConfigurations)
                  {
                      if (proxyConfig.Name == "Intranet")
                          m_selectedProxyConfiguration = proxyConfig;
                  }
                  break;
          }
      }

      // just default to the first one
      if (m_selectedProxyConfiguration == null)
      {
          // Reached when connectionType is null, names none of the three cases, or has no matching
          // entry. For example, "Intranet" with only Internet and Extranet entries selects
          // whichever is listed first. A selection left from an earlier LoadConfig call is not
          // cleared, so it is kept instead.
          m_selectedProxyConfiguration = m_proxyConfigurations[0];
      }

      // Nothing from here on can throw, so the copy into the shared fields either happens in full
      // or not at all.
      m_buId = buId;
      m_locationAlias = locationAlias;
      m_remoteHostTimeout = remoteHostTimeout;
      m_scanWaveFile = scanWaveFile;
      m_sucessScanWaveFile = sucessScanWaveFile;
      m_failScanWaveFile = failScanWaveFile;
      m_downloadDays = downloadDays;
      m_receiptViewMode = receiptViewMode;
      m_showDiagnostics = showDiagnostics;
      m_logMissingLabels = logMissingLabels;
      m_connectionType = connectionType;
      m_receiptScanStyle = receiptScanStyle;
      m_consolScanStyle = consolScanStyle;
    }

    // save config changes
    public static void SaveConfig() {
      // Only the first element of each of seven names is rewritten in place. Settings with no
      // element in the file are not added, and RemoteHostTimeout, the wave files and the
      // diagnostic and label flags are never written.
      XmlDocument doc = new XmlDocument();
      
      // load the config file for the application
      string localFile = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath + ".config";
      if (!File.Exists(localFile)) {
        throw new ApplicationException(string.Format("File not found: Unable to initialize application.\n{0}", localFile));
      }
      doc.Load(localFile);

      // set the config elements
      XmlNodeList elemList = doc.GetElementsByTagName("BusinessUnitId");
      foreach(XmlNode node in elemList) {
        // A null m_buId becomes an empty string, which LoadConfig reads back as null, so an unset
        // id survives a save and reload.
        node.InnerText = m_buId.ToString();
        break;
      }
      elemList = doc.GetElementsByTagName("LocationAlias");
      foreach(XmlNode node in elemList) {
        node.InnerText = m_locationAlias;
        break;
      }
      elemList = doc.GetElementsByTagName("DownloadDays");
      foreach(XmlNode node in elemList) {
        node.InnerText = m_downloadDays.ToString();
        break;
      }
      elemList = doc.GetElementsByTagName("ReceiptViewMode");
      foreach(XmlNode node in elemList) {
        // Enums are written by member name, which LoadConfig's case-insensitive Enum.Parse accepts
        // on the next load.
        node.InnerText = m_receiptViewMode.ToString();
        break;
      }
      elemList = doc.GetElementsByTagName("ConnectionType");
      foreach (XmlNode node in elemList) {
        node.InnerText = m_connectionType;
        break;
      }
      elemList = doc.GetElementsByTagName("ReceiptScanStyle");
      foreach (XmlNode node in elemList)
      {
        node.InnerText = m_receiptScanStyle.ToString();
        break;
      }
      elemList = doc.GetElementsByTagName("ConsolScanStyle");
      foreach (XmlNode node in elemList)
      {
        node.InnerText = m_consolScanStyle.ToString();
        break;
      }


      // The whole loaded document is written back, so elements this method did not touch keep the
      // values they were read with.
      doc.Save(localFile);
    }

    // Verify that selected configuration is valid
    public static bool ValidateConfig()
    {
        // Both values come from the static fields, so the check also covers setter changes not yet
        // saved. A null id or an empty alias shows a modal message box and returns false; the
        // caller decides what happens next.
        if (BusinessUnitId.HasValue &&
            !String.IsNullOrEmpty(LocationAlias))
        {
            return true;
        }

        MessageBox.Show("Invalid configuration, please use the setup page before continuing.", "Invalid Configuration", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        return false;       
    }
  }
}
