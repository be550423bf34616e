using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AK.Data;
using AK.Utility;
using AK.WinForms.Messages;
using AK.WinForms.Utility.Tabs;
using FaviconUriService;
using WordsBrowser.Common;
using WordsBrowser.Data;
using WordsBrowser.Extensions;
using WordsBrowser.Models;
using WordsBrowser.Parsing;
using WordsBrowser.Properties;

namespace WordsBrowser
{
    /// <summary>
    /// The main window: browser tabs that record the words found in their addresses, today's
    /// words, favourites, the parsers in use and the sites; it opens the dictionary and sources
    /// windows and the repetition of words.
    /// </summary>
    public class WBrowser : Form
    {
        private const string DEF_IMAGE_KEY = "aboutBlankIcon.png";

        /// <summary>
        /// Days since the last repeat after which a word is due again, by level: index 2 for
        /// "Хорошо", index 3 for "Легко"; "Не помню" is always due.
        /// </summary>
        private static readonly short[] RepeatIntervals = { 0, 0, 3, 7 };

        private readonly IPeriodWordLinksService _service;
        private readonly SiteLinkService _siteLinkService;
        private readonly IRepeatQueryProvider _repeatQueryProvider;
        private readonly ITranslateQueryProvider _translateQueryProvider;
        private readonly WordParserManager _parserManager;
        private readonly SupportSiteLinksHelper _supportHelper;
        private readonly SupportedSiteLinksHelper _supportedHelper;
        private readonly InitSiteImagesDTO _siteImagesDTO;

        private readonly ucTabManager _tabs = new ucTabManager { Dock = DockStyle.Fill };
        private readonly ucDictionary _ucDictionary = new ucDictionary { Dock = DockStyle.Left, Width = 200, Details = ucDictionary.ShowDetails.Show };
        private readonly ToolStrip _tsSites = new ToolStrip();
        private readonly ToolStripMenuItem _tsmiFavourites = new ToolStripMenuItem("Избранное");
        private readonly ToolStripMenuItem _tsmiParsers = new ToolStripMenuItem("Парсеры");
        private readonly ToolStripMenuItem _tsmiFindOnSite = new ToolStripMenuItem("Искать на сайтах");

        public WBrowser(IPeriodWordLinksService periodWordLinkService, SiteLinkService siteLinkService,
            IRepeatQueryProvider repeatQueryProvider, ITranslateQueryProvider translateQueryProvider)
        {
            _service = periodWordLinkService;
            _siteLinkService = siteLinkService;
            _repeatQueryProvider = repeatQueryProvider;
            _translateQueryProvider = translateQueryProvider;

            _parserManager = new WordParserManager(new PluginWordParsersStorage(SettingsHelper.GetExePath()));
            var parserNames = _parserManager.GetAllParsersNames().ToList();
            _supportHelper = new SupportSiteLinksHelper(parserNames);
            _supportedHelper = new SupportedSiteLinksHelper(parserNames);
            // Read here, on this thread, so that the tasks below share one list of sites.
            var siteTuples = _supportHelper.GetSupportSiteLinkTuplesOrdered().ToList();
            var siteLinks = siteTuples.Select(tpl => tpl.Item1).ToList();

            var imlSites = new ImageList();
            imlSites.Images.Add(DEF_IMAGE_KEY, Resources.aboutBlankIcon);
            var favicons = new FaviconProvider(imlSites);
            var imageTask = Task.Factory.StartNew(() => siteTuples
                .GetSortedImages(sls => sls.Select(sl => new Tuple<SiteLink, int, Image>(sl.Item1, sl.Item2, favicons.GetFavicon(sl.Item1.Link, DEF_IMAGE_KEY)))));
            _siteImagesDTO = new InitSiteImagesDTO
            {
                SiteLinkImagesHolder = new SiteLinkImagesHolder(() => _supportHelper, imlSites, favicons.GetFavicon),
                SiteLinksHelper = _supportHelper,
                ImageTask = imageTask,
                imageList = imlSites
            };
            var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            _tsSites.FillSiteLinkToolStripAll(SiteButtonCheckedChanged, _siteImagesDTO.SiteLinkImagesHolder, _supportHelper, imageTask, uiScheduler, imlSites);
            _tsmiFindOnSite.FillDropDownByItems(new TSMSiteLinkImViewCheckableProvider(FindOnSiteCheckedChanged),
                _supportHelper.GetSiteLinkImageViewsWithoutImages(siteLinks));
            imageTask.ContinueWith(t => _tsmiFindOnSite.FillChildItemsImages(t.Result), CancellationToken.None,
                TaskContinuationOptions.OnlyOnRanToCompletion, uiScheduler);

            var working = _parserManager.GetWorkingParsersNames().ToList();
            foreach (var name in parserNames)
            {
                var item = new ToolStripMenuItem(name) { CheckOnClick = true, Checked = working.Contains(name) };
                item.CheckedChanged += (s, e) => SetParserInUse(name, ((ToolStripMenuItem)s).Checked);
                _tsmiParsers.DropDownItems.Add(item);
            }
            RefreshFavourites();

            var tsmiDictionary = new ToolStripMenuItem("Словарь");
            tsmiDictionary.DropDownItems.Add("Весь словарь", null, (s, e) => ShowDictionary(null));
            tsmiDictionary.DropDownItems.Add("Слова за сегодня", null, (s, e) => ShowDictionary(_service.GetByDate(DateTime.Today)));
            tsmiDictionary.DropDownItems.Add("Источники", null, (s, e) => ShowSources(null));
            tsmiDictionary.DropDownItems.Add("Источники за сегодня", null, (s, e) => ShowSources(_service.GetByDate(DateTime.Today)));
            tsmiDictionary.DropDownItems.Add("Повторить", null, (s, e) => RepeatDueWords());
            var menu = new MenuStrip();
            menu.Items.AddRange(new ToolStripItem[] { tsmiDictionary, _tsmiFavourites, _tsmiParsers, _tsmiFindOnSite });

            _ucDictionary.GetSource = () => _service.GetByDate(DateTime.Today).GetDictWordLinks(false);
            _ucDictionary.ClickDWLink += (s, e) => OpenInNewTab(e.DWLink.Link);
            _ucDictionary.AddToTraceable += (s, e) => AddToTraceable(e);
            _tabs.AddToFavourites += (s, e) => AddToFavourites();

            Text = "WordsBrowser";
            Icon = Resources.Blackvariant_Shadow135_System_Dictionary;
            Size = new Size(1000, 700);
            Controls.Add(_tabs);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(_ucDictionary);
            Controls.Add(_tsSites);
            Controls.Add(menu);
            MainMenuStrip = menu;
            Load += (s, e) => _ucDictionary.RefreshDict();
        }

        /// <summary>
        /// Opens a tab whose page holds a browser and, under it, a bottom area with a browser of its
        /// own (hidden until used), in the order that TabControlHelper reads.
        /// </summary>
        private WebBrowser AddBrowserTab(string caption)
        {
            Tab tab = null;
            var browser = NewBrowser(wordOrHost => tab.Text = wordOrHost);
            var pnBottom = new Panel { Dock = DockStyle.Bottom, Height = 200, Visible = false };
            pnBottom.Controls.Add(NewBrowser(wordOrHost => { }));
            var page = new Panel();
            page.Controls.AddRange(new Control[] { browser, new Splitter { Dock = DockStyle.Bottom, Visible = false }, pnBottom });
            tab = _tabs.AddControl(page, caption);
            return browser;
        }

        /// <summary>
        /// A browser that records the word of each address it goes to and hands on that word, or
        /// the address's host when there is none.
        /// </summary>
        private WebBrowser NewBrowser(Action<string> navigated)
        {
            var browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
            browser.Navigated += (s, e) => navigated(RecordWord(e.Url.ToString()) ?? e.Url.Host);
            return browser;
        }

        private void OpenInNewTab(string link)
        {
            AddBrowserTab(link).Navigate(link);
        }

        /// <summary>
        /// A link from the dictionary or sources window opens in the bottom area of the current tab
        /// when "Отображать в нижней панели" is on, else in a new tab.
        /// </summary>
        private void OpenDictLink(string link)
        {
            var page = _tabs.SelectedControl;
            if (!Settings.Default.DictWordsOpenBelow || page == null)
            {
                OpenInNewTab(link);
                return;
            }
            page.SetBottomVisible();
            ((WebBrowser)page.GetPanel().Controls[0]).Navigate(link);
        }

        /// <summary>
        /// Adds the word that a parser in use finds in the address to today's period, with the
        /// address, unless that word and address are there already; gives the word, or null.
        /// </summary>
        private string RecordWord(string url)
        {
            var word = _parserManager.GetParsedWords(url).FirstOrDefault();
            // A parser that finds no word gives the address back.
            if (word == null || word == url)
                return null;

            var period = _service.GetByDate(DateTime.Today);
            if (!period.WordLinks.Any(wl => wl.Word == word && wl.Link == url))
            {
                period.WordLinks.Add(new WordLink { Word = word, Link = url, ObjectState = ObjectState.Added });
                _service.Update(period);
                _service.SaveChanges();
                _ucDictionary.RefreshDict();
            }
            return word;
        }

        /// <summary>
        /// A word put into the traceable words starts at "Не помню", the level that is always due.
        /// </summary>
        private void AddToTraceable(AddToTraceableArgs e)
        {
            e.DWL.SR = SpacedReps.Hard;
            var helper = new AddWordsHelper(_service, new RepeatsTracingAdder(_repeatQueryProvider));
            if (helper.IsWordExists(e.DWL, e.DWL.StartDate))
            {
                MsgBoxHelper.MsgExclam(TracingConsts.WORDEXISTS);
                return;
            }
            var ids = helper.AddWord(e.DWL, e.IdenticalWords.ToList());
            if (helper.Errors.Count > 0)
                MsgBoxHelper.MsgErr(helper.Errors, "При добавлении слова в отслеживаемые");
            else
                MsgBoxHelper.MsgExclam(ids.Any() ? TracingConsts.ADDTOTRACE_SUCCESS : TracingConsts.ADDTOTRACE_NOTEXISTS);
            _ucDictionary.RefreshDict();
        }

        private void RefreshFavourites()
        {
            _tsmiFavourites.DropDownItems.Clear();
            _tsmiFavourites.FillSiteLinkDropDownItems(
                new TSMSiteLinkClickableProvider((s, e) => OpenInNewTab(((SiteLink)((ToolStripItem)s).Tag).Link)),
                _siteLinkService.GetAll());
        }

        private void AddToFavourites()
        {
            var page = _tabs.SelectedControl;
            if (page == null || page.GetBrowser().Url == null)
                return;
            var browser = page.GetBrowser();
            var link = browser.Url.ToString();
            _siteLinkService.Add(new SiteLink { Name = string.IsNullOrEmpty(browser.DocumentTitle) ? link : browser.DocumentTitle, Link = link });
            _siteLinkService.SaveChanges();
            RefreshFavourites();
        }

        private void SetParserInUse(string name, bool inUse)
        {
            if (inUse)
                _parserManager.AddParser(name);
            else
                _parserManager.RemoveParser(name);
            Settings.Default.ParsersInUse = inUse
                ? Settings.Default.ParsersInUse.Union(new[] { name }).ToArray()
                : Settings.Default.ParsersInUse.Where(n => n != name).ToArray();
            Settings.Default.Save();
        }

        private void SiteButtonCheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.ParsersForFindCash = _tsSites.Items.OfType<ToolStripButton>()
                .Where(b => b.Checked).Select(b => ((SiteLinkImageView)b.Tag).Parser).ToArray();
            Settings.Default.Save();
        }

        private void FindOnSiteCheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.ParsersForFindOnSite = _tsmiFindOnSite.DropDownItems.OfType<ToolStripMenuItem>()
                .Where(i => i.Checked).Select(i => ((SiteLinkImageView)i.Tag).Parser).ToArray();
            Settings.Default.Save();
        }

        private void ShowDictionary(PeriodWordLinks period)
        {
            var frm = new frmDictionary(_service, period, _repeatQueryProvider, _translateQueryProvider, _siteImagesDTO);
            frm.ClickDWLink += (s, e) => OpenDictLink(e.DWLink.Link);
            frm.ShowWords += (s, e) => e.Links.ToList().ForEach(OpenDictLink);
            frm.RepeatWords += (s, e) => RepeatWords(e.Urls);
            frm.FindOnSites += (s, e) => FindOnSites(e.SL, e.CheckedWords);
            frm.AfterDelete += (s, e) => _ucDictionary.RefreshDict();
            frm.AfterEdit += (s, e) => _ucDictionary.RefreshDict();
            frm.Show(this);
        }

        private void ShowSources(PeriodWordLinks period)
        {
            var frm = new frmSources(_service, period);
            frm.ClickDWLink += (s, e) => OpenDictLink(e.DWLink.Link);
            frm.ShowWords += (s, e) => e.Links.ToList().ForEach(OpenDictLink);
            frm.ShowWord += (s, e) => OpenDictLink(e.Link);
            frm.AfterDelete += (s, e) => _ucDictionary.RefreshDict();
            frm.AfterEdit += (s, e) => _ucDictionary.RefreshDict();
            frm.Show(this);
        }

        /// <summary>
        /// Opens each word on the chosen site, at the address that the site's handler gives.
        /// </summary>
        private void FindOnSites(SiteLink siteLink, IEnumerable<string> words)
        {
            var site = _supportedHelper.GetSupportedSiteLinks().First(sl => sl.Link == siteLink.Link);
            foreach (var link in words.Select(word => _supportedHelper.GetWordLink(site, word)).Where(link => link != null).ToList())
                OpenInNewTab(link);
        }

        private void RepeatDueWords()
        {
            RepeatWords(_service.GetFilteredDictWordLinks(
                _repeatQueryProvider.GetAllNeedRepeatDateStartIds(DateTime.Now, RepeatIntervals)));
        }

        /// <summary>
        /// Opens each word in a tab with its rating buttons above the page.
        /// </summary>
        private void RepeatWords(IEnumerable<DictWordLink> words)
        {
            foreach (var dwl in words.ToList())
            {
                var browser = AddBrowserTab(dwl.Word);
                var ucRepeat = new ucRepeatManage { Dock = DockStyle.Top, SR = CurrentLevel(dwl) };
                ucRepeat.RepeatAction = sr => Rate(dwl, sr);
                browser.Parent.Controls.Add(ucRepeat);
                browser.Navigate(dwl.Link);
            }
        }

        private SpacedReps CurrentLevel(DictWordLink dwl)
        {
            return _repeatQueryProvider.IsWordInTrace(dwl) ? _repeatQueryProvider.Get(dwl.StartDate, dwl.Id).SR : SpacedReps.NotSet;
        }

        /// <summary>
        /// Saves the rating as the word's level, with now as its repeat date; a word not traced yet
        /// is added to the traceable words with it.
        /// </summary>
        private void Rate(DictWordLink dwl, SpacedReps sr)
        {
            dwl.SR = sr;
            if (_repeatQueryProvider.IsWordInTrace(dwl))
            {
                _repeatQueryProvider.GetRepUpdater().Update(new DictWordLinkRepeat(dwl, true));
                return;
            }
            var sameDay = _service.GetByDate(dwl.StartDate).GetDictWordLinks(false).ToList();
            var result = _repeatQueryProvider.UpdateOrDeleteTraceable(sameDay, _service, dwl, new DictWordLink());
            if (dwl.Id == 0 && result.IDs != null)
                dwl.Id = result.IDs.FirstOrDefault();
        }
    }
}
