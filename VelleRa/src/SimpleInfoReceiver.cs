using System;
using System.IO;
using System.Xml;
using System.Collections;


using Brinovik.Platform.Share.GaldeVel;
using Response = Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response;

using VelleRa.Base;
using VelleRa.Common;

namespace VelleRa
{
    public class SimpleInfoReceiver : MarshalByRefObject, ICommandHandler
    {
        const string ConstAuyunGloden = "auyun-gloden";
        const string ConstContactTel = "contact-tel";
        const string ConstContactMan = "contact-man";
        const string ConstContactMail = "contact-mail";
        const string ConstForcedHomepageList = "forced-homepages";

        Response.Result _simpleInformations;

        public Response.Result SimpleInformations
        {
            get
            {
                return _simpleInformations;
            }
        }

        PrimaryController _clientCtrlr;

        #region Initialize

        public void Initialize(PrimaryController clientCtrlr)
        {
            Stream objDataStream = null;

            try
            {
                _clientCtrlr = clientCtrlr;

                // Handlers are registered before the cache is read, so a request arriving early is
                // answered from an empty result.
                RegisterCmd();

                // Created before loading so the catch and later lookups always find a non-null
                // result, even when the cache file is absent or unreadable.
                _simpleInformations = new Response.Result();

                objDataStream = FileUtil.GetDataFile("simpleinforeceiver.date");
                if (objDataStream == null)
                {
                    _simpleInformations = new Response.Result();
                }
                else
                {
                    // Loads the version and values saved by GetSimpleInfoComplete, which lets the
                    // client answer requests before the server replies.
                    _simpleInformations.Load(objDataStream);
                    objDataStream.Close();
                }
            }
            catch (Exception ex)
            {
                if (_simpleInformations == null)
                {
                    _simpleInformations = new Response.Result();
                }
                if (objDataStream != null)
                {
                    objDataStream.Close();
                }

                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion

        #region GetSimpleInfo

        public void GetSimpleInfo()
        {
            // An empty version is sent when nothing is cached, which makes the first reply always
            // count as new at the check below.
            var simpleInfomationsVersion = string.Empty;
            // Any missing level of the cached result falls back to the empty version instead of
            // throwing.
            if (_simpleInformations != null && _simpleInformations.SimpleInformations != null && _simpleInformations.SimpleInformations.Version != null)
            {
                simpleInfomationsVersion = _simpleInformations.SimpleInformations.Version;
            }

            AppCommandArgs objData = new AppCommandArgs();
            objData.AddData("simpleInfomationsVersion", simpleInfomationsVersion);

            // The reply arrives in GetSimpleInfoComplete.
            AppCommand objCmd = new AppCommand(this, EnumCommand.CommonCmd.E_GETSIMPLEINFOBEGIN, objData);
            objCmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(GetSimpleInfoComplete));

            _clientCtrlr.Send(objCmd);
        }

        #endregion

        #region RegisterCmd

        void RegisterCmd()
        {
            _clientCtrlr.RegisterCmdSyncHandler(
                new uint[]
                {
                    EnumCommand.CommonCmd.E_GETGOLDENLISTBEGIN,
                    EnumCommand.CommonCmd.E_GETCONTACTMAIL,
                    EnumCommand.CommonCmd.E_GETCONTACTMAN,
                    EnumCommand.CommonCmd.E_GETCONTACTTEL,
                    EnumCommand.CommonCmd.E_FORCEDHOMEPAGELIST
                },
                this);
        }

        #endregion

        void GetSimpleInfoComplete(Hashtable htRes)
        {
            try
            {
                if (htRes != null)
                {
                    // The indexer returns null for a missing "code" key, so ToString throws and
                    // the catch below logs it instead of crashing the callback.
                    string strResCode = htRes["code"].ToString();
                    if (strResCode == "200")
                    {
                        // Only a "200" code is trusted to carry a Response.Result under "res";
                        // other codes leave the cached settings untouched.
                        Response.Result simpleInformations = (Response.Result)htRes["res"];

                        // Replaces the cache and raises the event only when the versions differ or
                        // no version is held yet, so a reply carrying the same version causes no
                        // file write and no event.
                        if (_simpleInformations == null || _simpleInformations.SimpleInformations == null
                            || _simpleInformations.SimpleInformations.Version == null || simpleInformations.SimpleInformations.Version != _simpleInformations.SimpleInformations.Version)
                        {
                            _simpleInformations = simpleInformations;

                            //存cashe
                            Stream objStream = FileUtil.SaveDataFile("simpleinforeceiver.date");
                            XmlWriter objWriter = XmlWriter.Create(objStream);
                            _simpleInformations.WriteTo(objWriter, string.Empty);
                            objWriter.Close();
                            objStream.Close();

                            AppEventArgs objData=new AppEventArgs();

                            // Every value is read back from the freshly stored result, so the
                            // event carries the same data later internal requests will answer
                            // with.
                            objData.AddData("goldenlist", GetSimpleInformationByName(ConstAuyunGloden).Data);
                            objData.AddData("contactmail", GetSimpleInformationByName(ConstContactMail).Data);
                            objData.AddData("contactman", GetSimpleInformationByName(ConstContactMan).Data);
                            objData.AddData("contacttel", GetSimpleInformationByName(ConstContactTel).Data);
                            objData.AddData("forcedhomepagelist", GetForcedHomepageList());

                            AppEvent objCmd = new AppEvent(this, EnumCommand.CommonCmd.E_GETSIMPLEINFOEND,objData);
                            _clientCtrlr.Raise(objCmd);
                            
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Returns the first entry whose Name matches exactly; when nothing matches, a new empty
        /// SimpleInfoData is returned, never null.
        /// </summary>
        private SimpleInfoData GetSimpleInformationByName(string name)
        {
            SimpleInfoData _data = new SimpleInfoData();

            if (_simpleInformations == null || _simpleInformations.SimpleInformations == null || _simpleInformations.SimpleInformations.SimpleInformations == null)
            {
                return _data;
            }

            for (int i = 0; i < _simpleInformations.SimpleInformations.SimpleInformations.Count; i++)
            {
                if (_simpleInformations.SimpleInformations.SimpleInformations[i].Name == name)
                {
                    _data.Name = _simpleInformations.SimpleInformations.SimpleInformations[i].Name;
                    _data.Data = _simpleInformations.SimpleInformations.SimpleInformations[i].Data;
                    _data.Text = _simpleInformations.SimpleInformations.SimpleInformations[i].Text;
                    _data.Url = _simpleInformations.SimpleInformations.SimpleInformations[i].Url;
                    return _data;
                }
            }

            return _data;
        }

        private string[] GetForcedHomepageList()
        {
            // If no forced-homepages entry exists, Data stays whatever SimpleInfoData defaults to;
            // if that is null, Split throws here and the caller's catch logs it.
            string _homePageLs = GetSimpleInformationByName(ConstForcedHomepageList).Data;
            string[] _forcedHomePages = _homePageLs.Split(';');

            return _forcedHomePages;
        }

        #region ICommandHandler 成员

        /// <summary>
        /// Handles the synchronous value requests registered in RegisterCmd by adding the current
        /// cached value to the command.
        /// </summary>
        void ICommandHandler.Excute(AppCommand appCmd)
        {
            try
            {
                switch (appCmd.CommandID)
                {
                    case EnumCommand.CommonCmd.E_GETGOLDENLISTBEGIN:
                        appCmd.AddData("goldenlist", GetSimpleInformationByName(ConstAuyunGloden).Data);
                        break;
                    case EnumCommand.CommonCmd.E_GETCONTACTMAIL:
                        appCmd.AddData("contactmail", GetSimpleInformationByName(ConstContactMail).Data);
                        break;
                    case EnumCommand.CommonCmd.E_GETCONTACTMAN:
                        appCmd.AddData("contactman", GetSimpleInformationByName(ConstContactMan).Data);
                        break;
                    case EnumCommand.CommonCmd.E_GETCONTACTTEL:
                        appCmd.AddData("contacttel", GetSimpleInformationByName(ConstContactTel).Data);
                        break;
                    case EnumCommand.CommonCmd.E_FORCEDHOMEPAGELIST:
                        appCmd.AddData("forcedhomepagelist", GetForcedHomepageList());
                        break;
                }

                // Complete runs after any command ID, including unlisted ones, which then complete
                // with no data added. If a lookup throws, Complete is skipped and the error is
                // only logged.
                appCmd.Complete();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion
    }
}
