/*
 * Keeps a cached copy of the side window, status bar and icon tray entries, and serves them to the
 * rest of the client as lists sorted by sequence number. Initialize registers the command handlers
 * and loads the cache from the "advertise.date" data file. GetAdvertise sends the cached section
 * versions to the server. The completion handler merges the sections that come back into the
 * cache, saves it to disk and raises one change event for each section that was updated. When the
 * cache has no side window or status bar entries, the builders fall back to the bundled default
 * file, which is loaded once and then kept.
 */
namespace VelleRa
{
  using System;
  using System.IO;
  using System.Collections;
  using System.Collections.Generic;
  using System.Xml;
  using System.Drawing;

  using VelleRa.Base;
  using VelleRa.Common;
  using VelleRa.GaldeVel.IconTrayInfo;

  /// <summary>
  /// As a MarshalByRefObject, instances can be passed across AppDomain boundaries by reference. The
  /// controller calls back into ICommandHandler.Excute for the command IDs that RegisterCmd lists.
  /// </summary>
  public class AdvertiseReceiver : MarshalByRefObject, ICommandHandler
  {
    /// <summary>
    /// Set by Initialize. It is used to register handlers, send the GetInformations command and
    /// raise change events, so Initialize must run before GetAdvertise or any list builder that
    /// raises events.
    /// </summary>
    private PrimaryController _clientCtrlr = null;
    /// <summary>
    /// Working cache. It is loaded from "advertise.date" at startup, updated section by section by
    /// GetInfomationsComplete, and written back to the same file after each successful response.
    /// </summary>
    private Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.Result _advertise = null;
    /// <summary>
    /// Bundled defaults from the executable's res\ad folder. LoadDefaultAdFile loads them on first
    /// use, and the field stays null until then.
    /// </summary>
    private Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.Result _defaultAdvertise = null;
    
    /// <summary>
    /// Returns the live cache object, not a copy, so a caller that changes it also changes what
    /// gets persisted and listed here.
    /// </summary>
    public Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.Result Advertise
    {
      get
      {
        return this._advertise;
      }
    }

    /// <summary>
    /// Registers the handlers first, then fills the cache. A missing data file leaves the cache as
    /// an empty Result, and a failure during the load is logged rather than thrown.
    /// </summary>
    public void Initialize(PrimaryController clientCtrlr)
    {
      Stream buffer = null;

      try
      {
        this._clientCtrlr = clientCtrlr;

        this.RegisterCmd();

        this._advertise = new Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.Result();

        // A null stream means no cache has been saved yet. The code returns with an empty Result,
        // so GetAdvertise will send empty versions.
        buffer = FileUtil.GetDataFile("advertise.date");

        if (buffer == null)
        {
          this._advertise = new Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.Result();

          return;
        }

        this._advertise.Load(buffer);

        buffer.Close();             
      }
      catch (Exception e)
      {
        // If RegisterCmd threw before the Result was created, _advertise is still null here.
        // Creating it keeps every later access to this._advertise.Infomations from failing.
        if (this._advertise == null)
        {
          this._advertise = new Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.Result();
        }

        try
        {
          if (buffer != null)
          {
            buffer.Close();
          }
        }
        catch (Exception ee)
        {
          BrinovikTrace.Error(ee.ToString());
        }

        BrinovikTrace.Error(e.ToString());
      }
    }

    /// <summary>
    /// Asks the server for newer section data. It sends the versions already held so the server can
    /// decide which sections to return, and the reply is handled by GetInfomationsComplete.
    /// </summary>
    public void GetAdvertise()
    {
      try
      {
        AppCommandArgs appCmdArgs = new AppCommandArgs();

        // An empty string stands for "no version held", for example on the first run when
        // advertise.date did not exist.
        string sideWindowInfoVersion = string.Empty;
        string statusBarInfoVersion = string.Empty;
        string iconTrayInfoVersion = string.Empty;

        if (this._advertise.Infomations != null)
        {
          if (this._advertise.Infomations.SideWindowInfos != null && this._advertise.Infomations.SideWindowInfos.Version != null)
          {
            sideWindowInfoVersion = this._advertise.Infomations.SideWindowInfos.Version;
          }

          if (this._advertise.Infomations.StatusBarInfos != null && this._advertise.Infomations.StatusBarInfos.Version != null)
          {
            statusBarInfoVersion = this._advertise.Infomations.StatusBarInfos.Version;
          }

          if (this._advertise.Infomations.IconTrayInfos != null && this._advertise.Infomations.IconTrayInfos.Version != null)
          {
            iconTrayInfoVersion = this._advertise.Infomations.IconTrayInfos.Version;
          }
        }

        appCmdArgs.AddData("sideWindowInfoVersion", sideWindowInfoVersion);
        appCmdArgs.AddData("statusBarInfoVersion", statusBarInfoVersion);
        appCmdArgs.AddData("iconTrayInfoVersion", iconTrayInfoVersion);

        AppCommand appCmd = new AppCommand(this, CommandID.GetInformations, appCmdArgs);

        // The result arrives through the sync completion handler and not as a return value, so all
        // merging and event raising happens in GetInfomationsComplete.
        appCmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(this.GetInfomationsComplete));

        this._clientCtrlr.Send(appCmd);
      }
      catch (Exception e)
      {
        BrinovikTrace.Error(e.ToString());
      }
    }

    /// <summary>
    /// Only a table whose "code" is "200" and whose "res" has Infomations is merged. Anything else
    /// returns without touching the cache or the file. A missing "code" key throws in ToString, and
    /// the exception is caught and logged.
    /// </summary>
    private void GetInfomationsComplete(Hashtable htRes)
    {
      try
      {
        if (htRes == null)
        {
          return;
        }

        string isSuccess = htRes["code"].ToString();

        if (isSuccess != "200")
        {
          return;
        }

        Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.Result getRes = 
          (Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.Result)htRes["res"];

        if (getRes.Infomations == null)
        {
          return;
        }

        bool hasSideWindow = false;
        bool hasStatusBar = false;
        bool hasIconTray = false;

        // The cache may have no Infomations yet, for example after an empty first run. It needs a
        // container before the sections can be assigned into it.
        if (this._advertise.Infomations == null)
        {
          this._advertise.Infomations = new Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.Infomations();
        }

        // Each section in the response replaces the cached section as a whole. A section the
        // response leaves null keeps its earlier cached value and raises no event.
        if (getRes.Infomations.SideWindowInfos != null)
        {
          if (this._advertise.Infomations.SideWindowInfos == null)
          {
            this._advertise.Infomations.SideWindowInfos = new Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.SideWindowInfos();
          }

          this._advertise.Infomations.SideWindowInfos = getRes.Infomations.SideWindowInfos;

          hasSideWindow = true;
        }

        if (getRes.Infomations.StatusBarInfos != null)
        {
          if (this._advertise.Infomations.StatusBarInfos == null)
          {
            this._advertise.Infomations.StatusBarInfos = new Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.StatusBarInfos();
          }

          this._advertise.Infomations.StatusBarInfos = getRes.Infomations.StatusBarInfos;

          hasStatusBar = true;
        }

        if (getRes.Infomations.IconTrayInfos != null)
        {
          if (this._advertise.Infomations.IconTrayInfos == null)
          {
            this._advertise.Infomations.IconTrayInfos = new Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.IconTrayInfos();
          }

          this._advertise.Infomations.IconTrayInfos = getRes.Infomations.IconTrayInfos;

          // Items of kind "1" point to a resource whose metadata and icon are read later by
          // GetBaseIconTrayADInfo. This starts the download of that resource as soon as the entry
          // is received.
          for (int i = 0; i < getRes.Infomations.IconTrayInfos.IconTrayInfos.Count; i++)
          {
            if (getRes.Infomations.IconTrayInfos.IconTrayInfos[i].ItemKind == "1")
            {
              InformationReceiveMgr.Instance.ResourceDataMgr.DownloadResource(getRes.Infomations.IconTrayInfos.IconTrayInfos[i].Uri); 
            }
          }

          hasIconTray = true;
        }

        //환경설정 메타파일에 정보를 기록함.
        Stream storeStream = FileUtil.SaveDataFile("advertise.date");

        // The whole merged cache is serialized, not just the new sections. This runs even if the
        // response held none of the three sections. The XmlWriter is closed before the stream so
        // that buffered output is flushed into it.
        XmlWriter textWriter = XmlWriter.Create(storeStream);
 
        //메타를 생성한다.
        this._advertise.WriteTo(textWriter, string.Empty);

        //Write the XML to file and close the writer.
        textWriter.Close();

        // A null check on the stream is used here, but XmlWriter.Create would already have failed
        // on a null stream.
        if (storeStream != null)
        {
          storeStream.Close();
        }

        //사이드 윈도우
        if (hasSideWindow)
        {
          // The events are raised only after the file is saved. The lists are built from the
          // merged cache, so a listener sees the same data a later command query would return.
          AppEventArgs appEvtArgs = new AppEventArgs();

          appEvtArgs.AddData("sidetabadlist", this.GetSideWindowADInfoList());

          AppEvent appEvt = new AppEvent(this, EventID.SideWindowInformationChange, appEvtArgs);

          this._clientCtrlr.Raise(appEvt);
        }

        //상태표시줄
        if (hasStatusBar)
        {
          AppEventArgs appEvtArgs = new AppEventArgs();

          appEvtArgs.AddData("statusbarlist", this.GetStatusBarAdInfoList());

          AppEvent appEvt = new AppEvent(this, EventID.StatusBarInformationChange, appEvtArgs);

          this._clientCtrlr.Raise(appEvt);
        }

        //아이콘트레이
        if (hasIconTray)
        {
          AppEventArgs appEvtArgs = new AppEventArgs();

          appEvtArgs.AddData("msgwndadlist", this.GetMsgWndAdList());

          AppEvent appEvt = new AppEvent(this, EventID.IconTrayInformationChange, appEvtArgs);

          this._clientCtrlr.Raise(appEvt);
        }
      }
      catch (Exception e)
      {
        BrinovikTrace.Error(e.ToString());
      }
    }

    /// <summary>
    /// Builds the side window list ordered by SeqNo. It returns the default list when the section
    /// is absent, when it yields no entries, or when conversion fails before any entry is added.
    /// </summary>
    private List<SideWindowADInfo> GetSideWindowADInfoList()
    {
      List<SideWindowADInfo> sidewindowADInfoList = new List<SideWindowADInfo>();

      try
      {
        if (this._advertise == null || this._advertise.Infomations == null || this._advertise.Infomations.SideWindowInfos == null)
        {
          return this.GetDefaultSideWindowADInfoList();
        }

        int count = this._advertise.Infomations.SideWindowInfos.SideWindowInfos.Count;
        int[] seqNoList = new int[count];

        SideWindowADInfo[] objToSortList = new SideWindowADInfo[count];

        for (int i = 0; i < count; i++)
        {
          Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.SideWindowInfo sideWindowInfo = this._advertise.Infomations.SideWindowInfos.SideWindowInfos[i];

          SideWindowADInfo sideWindowADInfo = new SideWindowADInfo();
          sideWindowADInfo.Id = sideWindowInfo.Id;

          // An empty LastTime or SeqNo leaves the field at its default value instead of failing
          // the conversion. A non-numeric value still throws and ends in the catch below.
          if (!string.IsNullOrEmpty(sideWindowInfo.LastTime))
          {
            sideWindowADInfo.LastTime = Convert.ToInt32(sideWindowInfo.LastTime);
          }

          if (!string.IsNullOrEmpty(sideWindowInfo.SeqNo))
          {
            sideWindowADInfo.SeqNo = Convert.ToInt32(sideWindowInfo.SeqNo);
          }

          sideWindowADInfo.TargetUrl = sideWindowInfo.TargetUrl;

          seqNoList[i] = sideWindowADInfo.SeqNo;
          objToSortList[i] = sideWindowADInfo;
        }

        // Sorts the ad objects by the parallel key array. For example, SeqNo values 3, 1, 2 put
        // the entries in the order 1, 2, 3. Array.Sort is not stable, so entries with equal SeqNo
        // may come out in any order.
        Array.Sort(seqNoList, objToSortList);

        for(int ii = 0; ii < objToSortList.Length; ii++)
        {
          if(objToSortList[ii] != null)
          {
            sidewindowADInfoList.Add(objToSortList[ii]);
          }
        }

        // A section that is present but holds zero entries is treated like a missing one.
        if (sidewindowADInfoList.Count == 0)
        {
          sidewindowADInfoList = this.GetDefaultSideWindowADInfoList();
        }

        return sidewindowADInfoList;
      }
      catch (Exception e)
      {
        BrinovikTrace.Error(e.ToString());

        // Entries are added only after the sort, so an exception in the loop leaves the list
        // empty, and the defaults are returned instead.
        if (sidewindowADInfoList.Count == 0)
        {
          sidewindowADInfoList = this.GetDefaultSideWindowADInfoList();
        }

        return sidewindowADInfoList;
      }
    }

    /// <summary>
    /// Converts the bundled defaults in the same way, and returns an empty list if the default file
    /// was missing or had no Infomations.
    /// </summary>
    private List<SideWindowADInfo> GetDefaultSideWindowADInfoList()
    {
      this.LoadDefaultAdFile();

      List<SideWindowADInfo> sidewindowADInfoList = new List<SideWindowADInfo>();

      if (this._defaultAdvertise == null || this._defaultAdvertise.Infomations == null)
      {
        return sidewindowADInfoList;
      }

      try
      {
        int count = this._defaultAdvertise.Infomations.SideWindowInfos.SideWindowInfos.Count;
        int[] seqNoList = new int[count];

        SideWindowADInfo[] objToSortList = new SideWindowADInfo[count];

        for (int i = 0; i < count; i++)
        {
          Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.SideWindowInfo sideWindowInfo = this._defaultAdvertise.Infomations.SideWindowInfos.SideWindowInfos[i];

          SideWindowADInfo sideWindowADInfo = new SideWindowADInfo();
          sideWindowADInfo.Id = sideWindowInfo.Id;
          // Unlike the cached path, there is no empty-string check here. An empty LastTime or
          // SeqNo throws a FormatException, and the catch then returns an empty list.
          sideWindowADInfo.LastTime = Convert.ToInt32(sideWindowInfo.LastTime);
          sideWindowADInfo.SeqNo = Convert.ToInt32(sideWindowInfo.SeqNo);
          sideWindowADInfo.TargetUrl = "file:///" + ClientStaticDefine.DefaultADPath + sideWindowInfo.TargetUrl;
          
          seqNoList[i] = sideWindowADInfo.SeqNo;
          objToSortList[i] = sideWindowADInfo;
        }

        Array.Sort(seqNoList, objToSortList);

        for (int ii = 0; ii < objToSortList.Length; ii++)
        {
          if (objToSortList[ii] != null)
          {
            sidewindowADInfoList.Add(objToSortList[ii]);
          }
        }
          
        return sidewindowADInfoList;
      }
      catch (Exception e)
      {
        BrinovikTrace.Error(e.ToString());

        return sidewindowADInfoList;
      }
    }

    /// <summary>
    /// Loads the bundled default file at most once. After the first call, later calls return at
    /// once, even if that first load found no file.
    /// </summary>
    private void LoadDefaultAdFile()
    {
      if (this._defaultAdvertise != null)
      {
        return;
      }

      Stream buffer = null;

      try
      {
        // The Result is created before the read. A missing file or a failed load still leaves a
        // non-null, empty object, which blocks any retry and makes the default builders return
        // empty lists.
        this._defaultAdvertise = new Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.Result();

        string exePath = ClientStaticDefine.GetExeDirectory() + "\\res\\ad\\advertise.date";

        buffer = FileUtil.GetDefaultDataFile(exePath);

        if (buffer == null)
        {
          return;
        }

        this._defaultAdvertise.Load(buffer);

        buffer.Close();
      }
      catch (Exception e)
      {
        if (buffer != null)
        {
          buffer.Close();
        }

        BrinovikTrace.Error(e.ToString());
      }
    }

    /// <summary>
    /// Same ordering and fallback rules as the side window list, with Text and Tip also copied.
    /// Unlike that list, it also checks the inner entry list for null before counting.
    /// </summary>
    private List<StatusBarAdInfo> GetStatusBarAdInfoList()
    {
      List<StatusBarAdInfo> statusBarADInfoList = new List<StatusBarAdInfo>();

      try
      {
        if (this._advertise.Infomations == null || this._advertise.Infomations.StatusBarInfos == null || this._advertise.Infomations.StatusBarInfos.StatusBarInfos == null)
        {
          return this.GetDefaultStatusBarAdInfoList();
        }

        int count = this._advertise.Infomations.StatusBarInfos.StatusBarInfos.Count;
        int[] seqNoList = new int[count];

        StatusBarAdInfo[] objToSortList = new StatusBarAdInfo[count];

        for (int i = 0; i < count; i++)
        {
          Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.StatusBarInfo statusBarInfo = this._advertise.Infomations.StatusBarInfos.StatusBarInfos[i];

          StatusBarAdInfo statumsBarADInfo = new StatusBarAdInfo();
          statumsBarADInfo.Id = statusBarInfo.Id;

          if (!string.IsNullOrEmpty(statusBarInfo.LastTime))
          {
            statumsBarADInfo.LastTime = Convert.ToInt32(statusBarInfo.LastTime);
          }

          if (!string.IsNullOrEmpty(statusBarInfo.SeqNo))
          {
            statumsBarADInfo.SeqNo = Convert.ToInt32(statusBarInfo.SeqNo);
          }

          statumsBarADInfo.TargetUrl = statusBarInfo.TargetUrl;
          statumsBarADInfo.Text = statusBarInfo.Text;
          statumsBarADInfo.Tip = statusBarInfo.Tip;

          seqNoList[i] = statumsBarADInfo.SeqNo;
          objToSortList[i] = statumsBarADInfo;
        }

        Array.Sort(seqNoList, objToSortList);

        for(int ii = 0; ii < objToSortList.Length; ii++)
        {
          if(objToSortList[ii] != null)
          {
            statusBarADInfoList.Add(objToSortList[ii]);
          }
        }

        if (statusBarADInfoList.Count == 0)
        {
          statusBarADInfoList = this.GetDefaultStatusBarAdInfoList();
        }

        return statusBarADInfoList;
      }
      catch (Exception e)
      {
        BrinovikTrace.Error(e.ToString());

        if (statusBarADInfoList.Count == 0)
        {
          statusBarADInfoList = this.GetDefaultStatusBarAdInfoList();
        }

        return statusBarADInfoList;
      }
    }

    /// <summary>
    /// Builds the status bar list from the bundled defaults. Unlike the side window defaults,
    /// TargetUrl is copied without a file prefix.
    /// </summary>
    private List<StatusBarAdInfo> GetDefaultStatusBarAdInfoList()
    {
      this.LoadDefaultAdFile();

      List<StatusBarAdInfo> statusBarADInfoList = new List<StatusBarAdInfo>();

      if (this._defaultAdvertise == null || this._defaultAdvertise.Infomations == null)
      {
        return statusBarADInfoList;
      }

      try
      {
        int count = this._defaultAdvertise.Infomations.StatusBarInfos.StatusBarInfos.Count;
        int[] seqNoList = new int[count];

        StatusBarAdInfo[] objToSortList = new StatusBarAdInfo[count];

        for (int i = 0; i < count; i++)
        {
          Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.StatusBarInfo statusBarInfo = this._defaultAdvertise.Infomations.StatusBarInfos.StatusBarInfos[i];

          StatusBarAdInfo statumsBarADInfo = new StatusBarAdInfo();
          statumsBarADInfo.Id = statusBarInfo.Id;
          // As with the side window defaults, an empty LastTime or SeqNo here throws and yields an
          // empty list.
          statumsBarADInfo.LastTime = Convert.ToInt32(statusBarInfo.LastTime);
          statumsBarADInfo.SeqNo = Convert.ToInt32(statusBarInfo.SeqNo);
          statumsBarADInfo.TargetUrl = statusBarInfo.TargetUrl;
          statumsBarADInfo.Text = statusBarInfo.Text;
          statumsBarADInfo.Tip = statusBarInfo.Tip;

          seqNoList[i] = statumsBarADInfo.SeqNo;
          objToSortList[i] = statumsBarADInfo;
        }

        Array.Sort(seqNoList, objToSortList);

        for (int ii = 0; ii < objToSortList.Length; ii++)
        {
          if (objToSortList[ii] != null)
          {
            statusBarADInfoList.Add(objToSortList[ii]);
          }
        }

        return statusBarADInfoList;
      }
      catch (Exception e)
      {
        BrinovikTrace.Error(e.ToString());

        return statusBarADInfoList;
      }
    }

    /// <summary>
    /// Builds the icon tray list sorted by SeqNo. There is no default fallback: a missing section,
    /// or any conversion failure in the loop, returns an empty list.
    /// </summary>
    private List<IconTrayADInfo> GetMsgWndAdList()
    {
      List<IconTrayADInfo> msgAdList = new List<IconTrayADInfo>();

      try
      {
        if (this._advertise.Infomations == null || this._advertise.Infomations.IconTrayInfos == null || this._advertise.Infomations.IconTrayInfos.IconTrayInfos == null)
        {
          return msgAdList;
        }

        int count = this._advertise.Infomations.IconTrayInfos.IconTrayInfos.Count;

        int[] seqNoList = new int[count];

        IconTrayADInfo[] objToSortList = new IconTrayADInfo[count];

        for (int i = 0; i < count; i++)
        {
          Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.IconTrayInfo iconTrayAdInfo = this._advertise.Infomations.IconTrayInfos.IconTrayInfos[i];

          IconTrayADInfo msgWndAdInfo = new IconTrayADInfo();

          //ITEM 시작
          if (iconTrayAdInfo.ItemKind == "1")
          {
            // For kind "1", everything except SeqNo comes from the downloaded resource's metadata.
            // SeqNo still comes from the server entry, so the ordering stays under the server's
            // control.
            BaseIconTrayADInfo item = this.GetBaseIconTrayADInfo(iconTrayAdInfo.Uri);

            msgWndAdInfo.Height = item.Height;
            msgWndAdInfo.Icon = item.Icon;
            msgWndAdInfo.Id = item.Id;
            msgWndAdInfo.LastTime = item.LastTime;
            msgWndAdInfo.SeqNo = Convert.ToInt32(iconTrayAdInfo.SeqNo);
            msgWndAdInfo.TargetUrl = item.Url;
            msgWndAdInfo.Title = item.Title;
            msgWndAdInfo.Width = item.Width;
            msgWndAdInfo.ItemType = 1;
          }

            //CONTENT 시작
          else
          {
            // Other kinds carry their content inline. ItemType is the numeric value of ItemKind,
            // so a kind of "2" gives ItemType 2, and a non-numeric kind throws and empties the
            // whole list.
            msgWndAdInfo.Id = iconTrayAdInfo.Id;
            msgWndAdInfo.ItemType = Convert.ToInt32(iconTrayAdInfo.ItemKind);
            msgWndAdInfo.LastTime = Convert.ToInt32(iconTrayAdInfo.LastTime);
            msgWndAdInfo.SeqNo = Convert.ToInt32(iconTrayAdInfo.SeqNo);
            msgWndAdInfo.TargetUrl = iconTrayAdInfo.TargetUrl;
            msgWndAdInfo.Text = iconTrayAdInfo.Text;
            msgWndAdInfo.Title = iconTrayAdInfo.Title;
          }

          seqNoList[i] = msgWndAdInfo.SeqNo;
          objToSortList[i] = msgWndAdInfo;
        }

        Array.Sort(seqNoList, objToSortList);

        for(int ii = 0; ii < objToSortList.Length; ii++)
        {
          if(objToSortList[ii] != null)
          {
            msgAdList.Add(objToSortList[ii]);
          }
        }
      }
      catch (Exception e)
      {
        BrinovikTrace.Error(e.ToString());

        return msgAdList;
      }

      return msgAdList;
    }

    /// <summary>
    /// Reads the metadata file for a downloaded icon tray resource and fills a BaseIconTrayADInfo
    /// from it. On failure it logs the error and still returns the item, with the fields set before
    /// the failure kept and the rest left at their defaults.
    /// </summary>
    private BaseIconTrayADInfo GetBaseIconTrayADInfo(string uri)
    {
      BaseIconTrayADInfo item = new BaseIconTrayADInfo();

      Stream content = null;

      try
      {
        VelleRa.GaldeVel.IconTrayInfo.Result iconTrayInfo = new VelleRa.GaldeVel.IconTrayInfo.Result();

        content = FileUtil.GetMetaFile(uri);

        iconTrayInfo.Load(content);

        content.Close();

        // Height, LastTime and Width must be integer strings. int.Parse throws on anything else,
        // and the catch below then returns the partly filled item.
        item.Height = int.Parse(iconTrayInfo.IconTrayInfo.Height);

        // The icon is loaded from the resource identified by uri, using the icon name given in its
        // metadata.
        item.Icon = ResUtil.GetIconFromFile(uri, iconTrayInfo.IconTrayInfo.Icon);

        item.Id = iconTrayInfo.IconTrayInfo.Id;
        item.LastTime = int.Parse(iconTrayInfo.IconTrayInfo.LastTime);
        item.Title = iconTrayInfo.IconTrayInfo.Title;
        item.Url = iconTrayInfo.IconTrayInfo.Uri;
        item.Width = int.Parse(iconTrayInfo.IconTrayInfo.Width); 
      }
      catch (Exception e)
      {
        if (content != null)
        {
          content.Close();
        }

        BrinovikTrace.Error(e.ToString());
      }

      return item;
    }

    /// <summary>
    /// Registers this object as the sync handler for the three query commands, so other components
    /// can pull the current lists on demand instead of waiting for a change event.
    /// </summary>
    private void RegisterCmd()
    {
      uint[] cmdIDList = new uint[] { CommandID.GetSideWindowInformation, CommandID.GetStatusBarInformation, CommandID.GetIconTrayInformation };

      this._clientCtrlr.RegisterCmdSyncHandler(cmdIDList, this);
    }

    /// <summary>
    /// Attaches the requested lists to the command under the same keys the change events use. The
    /// side window query also adds the default list, so the receiver holds both.
    /// </summary>
    void ICommandHandler.Excute(AppCommand appCmd)
    {
      try
      {
        switch (appCmd.CommandID)
        {
          case CommandID.GetIconTrayInformation:

            appCmd.AddData("msgwndadlist", this.GetMsgWndAdList());

            break;
          case CommandID.GetSideWindowInformation:

            appCmd.AddData("sidetabadlist", this.GetSideWindowADInfoList());
            appCmd.AddData("defaultsidetabadlist", this.GetDefaultSideWindowADInfoList());

            break;
          case CommandID.GetStatusBarInformation:

            appCmd.AddData("statusbarlist", this.GetStatusBarAdInfoList());

            break;
          case CommandID.GetDefaultSideWindowAdList:

            appCmd.AddData("defaultsidetabadlist", this.GetDefaultSideWindowADInfoList());

            break;
        }

        // Complete runs only after the data has been added. An exception in the switch skips it
        // and is only logged.
        appCmd.Complete();
      }
      catch (Exception e)
      {
        BrinovikTrace.Error(e.ToString());
      }
    }
  }
}
