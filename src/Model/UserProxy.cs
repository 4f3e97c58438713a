/*
 * Wraps user account storage for the application's PureMVC layer, forwarding reads and writes to
 * the DrocDataAccessProvider singleton after screening out null or empty arguments. Listing users
 * doubles as first-run setup: when the store returns no users, a manager account is written, its
 * profile entry is recorded through ConfigManager, and a per-user config folder is filled from the
 * Default folder. GetUsersByLevel builds on that listing, so it can trigger the same setup. Calls
 * that change data report success as a bool rather than throwing for bad input, and exceptions
 * raised by the provider or the file system are not caught here.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
namespace Belrorel.Library.MVC.Model
{
    public class UserProxy : Proxy
    {
        /// <summary>
        /// Passed to the base Proxy as the proxy's name and reused as the source tag on every log
        /// line written here.
        /// </summary>
        public static readonly string NAME = "UserProxy";

        public UserProxy()
            : base(NAME)
        {
        }

        /// <summary>
        /// 获取全部User对象
        /// </summary>
        /// <returns></returns>
        public List<BELROREL_USER> GetAllUsers()
        {
            List<BELROREL_USER> listUsers = Library.DataAccessProvider.DrocDataAccessProvider.Instance.GetAllUsers();
            //创建管理员帐户
            if (listUsers == null || listUsers.Count == 0)
            {
                // A null result from the provider becomes an empty list, so GetAllUsers never
                // returns null.
                if (listUsers == null)
                    listUsers = new List<BELROREL_USER>();

                Loggers.LogForWorkFlow.info("Create manager user...", NAME);
                BELROREL_USER mgr = new BELROREL_USER()
                {
                    Userid = "mgr",
                    Username = "mgr",
                    Password = DES.EncryptString("mgr"),
                    Userlevel = "M"
                };

                Loggers.LogForWorkFlow.info(string.Format("AddUser -> DB: {0}", mgr.Userid), NAME);
                // The manager is added to the returned list only when the provider reports a
                // successful insert. If the insert fails, the caller gets an empty list, but the
                // profile and config folder steps below still run.
                if (AddUser(mgr))
                {
                    listUsers.Add(mgr);
                }

                //add user profiles
                Library.DataModel.XmlEntity.Protocol.Profile initProfile = new Library.DataModel.XmlEntity.Protocol.Profile()
                {
                    ProfileID = mgr.Userid,
                    ProfileName = mgr.Userid,
                    Key = mgr.Userid,
                    Location = mgr.Userid
                };
                // Every profile field is set to the manager's id, so Location also names the
                // config folder built below.
                Loggers.LogForWorkFlow.info(string.Format("Add user profiles: {0}", initProfile.Location), NAME);
                // The shipped Profiles.xml may already hold the manager's entry; it is replaced,
                // not added a second time.
                ConfigManager.UpdateUserProfiles(initProfile);

                // copy default configuration to user's config folder
                string userConfigFolder = WorkFlow.Instance.AppConfigPath + initProfile.Location;  
                // The folder path joins AppConfigPath and Location by plain concatenation, so
                // AppConfigPath must end with a directory separator. An existing folder is left as
                // it is, so files already in it are not overwritten by a later seeding.
                if (!System.IO.Directory.Exists(userConfigFolder))
                {
                    System.IO.Directory.CreateDirectory(userConfigFolder);

                    // Only files directly inside Default are copied, not its subfolders. Because
                    // the target folder was just created, File.Copy without overwrite meets no
                    // existing files.
                    string[] sourceFiles = System.IO.Directory.GetFiles(WorkFlow.Instance.AppConfigPath + "Default");
                    foreach (string s in sourceFiles)
                    {
                        string dest = System.IO.Path.Combine(userConfigFolder, System.IO.Path.GetFileName(s));
                        System.IO.File.Copy(s, dest);
                    }
                }
                
                Loggers.LogForWorkFlow.info("Create manager user done", NAME);
            }

            return listUsers;
        }

        /// <summary>
        /// 根据账户id获取一个User对象
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public BELROREL_USER GetUser(string userid)
        {
            // Null or empty ids return null without a provider call, which GetUserLevel turns into
            // string.Empty.
            if (!string.IsNullOrEmpty(userid))
            {
                return Library.DataAccessProvider.DrocDataAccessProvider.Instance.GetUser(userid);
            }
            return null;
        }

        /// <summary>
        /// 获取指定User对象的权限级别
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public string GetUserLevel(string userid)
        {
            //query user's level
            BELROREL_USER user = GetUser(userid);
            // string.Empty covers both an unknown user and a missing id, so callers cannot tell
            // these apart from the result.
            if (user == null)
                return string.Empty;
            else
                return user.Userlevel;
        }

        /// <summary>
        /// 向系统添加一个新用户
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool AddUser(BELROREL_USER user)
        {
            bool addOk = false;

            // A null user yields false; otherwise the result is whatever the provider's AddUser
            // returns.
            if (user != null)
            {
                //send command to DROC service
                if (Library.DataAccessProvider.DrocDataAccessProvider.Instance.AddUser(user))
                {
                    addOk = true;
                }
            }

            return addOk;
        }

        /// <summary>
        /// 根据用户id删除指定的user
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public bool DeleteUser(string userid)
        {
            bool flag = false;
            // An empty or null id yields false without contacting the provider.
            if (!string.IsNullOrEmpty(userid))
            {
                //send command to DROC service
                if (Library.DataAccessProvider.DrocDataAccessProvider.Instance.DeleteUser(userid))
                {
                    flag = true;
                }
            }

            return flag;
        }

        /// <summary>
        /// 更新指定的user
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool UpdateUser(BELROREL_USER user)
        {
            bool updateOk = false;
            // A null user yields false; otherwise the provider's answer is passed through.
            if (user != null)
            {
                //send command to DROC service                
                if (Library.DataAccessProvider.DrocDataAccessProvider.Instance.UpdateUser(user))
                {
                    updateOk = true;
                }
            }

            return updateOk;
        }


        /// <summary>
        /// 根据用户id判断该用户是否已存在
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public bool IsUserExist(string userid)
        {
            // Null or empty ids report false without querying the provider.
            if (!string.IsNullOrEmpty(userid))
            {
                return Library.DataAccessProvider.DrocDataAccessProvider.Instance.IsUserExist(userid);
            }
            return false;
        }

        /// <summary>
        /// 根据用户level获得对应的用户列表
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public List<BELROREL_USER> GetUsersByLevel(string level)
        {
            // Goes through GetAllUsers, so on an empty store this call also seeds the manager
            // account and its config before filtering.
            List<BELROREL_USER> userAll = this.GetAllUsers();
            if (userAll == null)
                return null;

            List<BELROREL_USER> userTarget = new List<BELROREL_USER>();
            foreach (BELROREL_USER u in userAll)
            {
                // The match ignores surrounding spaces and case, so a level of " m " selects users
                // stored with "M". Both level and each Userlevel must be non-null, since Trim is
                // called on them.
                if (u.Userlevel.Trim().ToLowerInvariant() == level.Trim().ToLowerInvariant())
                    userTarget.Add(u);
            }

            return userTarget;
        }
    }
}
