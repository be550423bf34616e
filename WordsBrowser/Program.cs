/*
 * Starts the WinForms app: on first use it verifies and shows the licence, then builds XML-backed
 * services, offers site-link setup when SiteLinks.xml is absent, and runs the main WBrowser
 * window. Acceptance is saved in user settings, so later runs skip the licence steps. Each failed
 * or declined licence step returns from Main before any service is created.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WordsBrowser.Data;
using WordsBrowser.Parsing;
using AK.IO;
using System.Reflection;
using WordsBrowser.Properties;
using AK.WinForms.Utility.ControlUtils;
using AK.WinForms.Messages;

namespace WordsBrowser
{
	static class Program
	{
		/// <summary>
		/// Главная точка входа для приложения.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			//check licence
			if (!Settings.Default.IsLicenceAccepted)
			{
				// The licence file is looked up in the executable's folder; if it is missing the
				// app exits.
				string licencePath = System.IO.Path.Combine(AK.Utility.SettingsHelper.GetExePath(), "Licence-ru.rtf");
				if (!System.IO.File.Exists(licencePath))
				{
					MsgBoxHelper.MsgExclam("Ошибка чтения лицензии! Приложение будет закрыто.");
					return;
				}
				string licText = RtfToTextConvertor.Convert(licencePath);
				// The hash of the licence's plain text, as a Guid, must equal the stored
				// LicenceGuid, so any change to the text stops startup.
				Guid guid = new Guid(AK.Utility.CryptographyHelper.GetMD5HashFromString(licText));
				if (!Settings.Default.LicenceGuid.Equals(guid))
				{
					MsgBoxHelper.MsgExclam("Ошибка проверки лицензии! Приложение будет закрыто.");
					return;
				}
				var frmLic = new frmLicence(licencePath);
				// Only OK records and saves acceptance; any other dialog result exits.
				if (frmLic.ShowDialog() == DialogResult.OK)
				{
					Settings.Default.IsLicenceAccepted = true;
					Settings.Default.Save();
				}
				else { return; }
			}

			PeriodWordLinksXmlFileCreator PeriodWordLinkXml = new PeriodWordLinksXmlFileCreator("PeriodWordLinks.xml");
			// The service reads and writes PeriodWordLinks.xml through its data access factory.
			IPeriodWordLinksService PeriodWordLinkService = new PeriodWordLinksService(new PeriodWordLinksXmlFileDataAccessFactory(PeriodWordLinkXml));
			SiteLinkService SiteLinkService = new SiteLinkService(new SiteLinkXmlFileDataAccessFactory());

			//step 1. create SiteLinks.xml, if not exists
			FileProviderBase slFile = new FileProviderBase(new SiteLinksXmlFileCreator("SiteLinks.xml"));
			// First-run setup: the user picks sites supported by the parser plugins found in the
			// executable's folder.
			if (!System.IO.File.Exists(slFile.GetFullFileName()))
			{
				PluginWordParsersStorage wpStorage = new PluginWordParsersStorage(AK.Utility.SettingsHelper.GetExePath());
				SupportSiteLinksHelper helper = new SupportSiteLinksHelper(wpStorage.GetAllParsersNames());
				var supportsiteLinks = helper.GetSupportSiteLinksOrdered();
				var frm = new frmAddSiteLink(supportsiteLinks, frmAddSiteLink.Mode.AddSiteLinks);
				DialogResult res = frm.ShowDialog();
				// If the dialog is cancelled or nothing is selected, no site links are added.
				if (res == DialogResult.OK && frm.SelectedSiteLinks.Count() > 0)
				{
					// Each selected link is added, then SaveChanges is called once for the whole
					// batch.
					foreach (var item in frm.SelectedSiteLinks.ToList())
					{
						SiteLinkService.Add(item);
					}
					SiteLinkService.SaveChanges();
				}
			}

			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(FindAssm);
			// The main window gets both services plus repeat and translate query providers;
			// Application.Run blocks until it closes.
			Application.Run(new WBrowser(PeriodWordLinkService, SiteLinkService, new XmlFileRepeatQueryProviderFactory().GetRepeatQueryProvider(), new XmlFileTranslateQueryProviderFactory().GetTranslateQueryProvider()));
		}

		static Assembly FindAssm(object o, ResolveEventArgs e)
		{
			return null;
		}
	}
}
