/*
 * Holds per-user application settings (SMTP email accounts, a secure key and a connection URL) as
 * XML kept in files encrypted through EncryptionTool. Setting EncryptKey for the first time stores
 * the key and loads defaults from WAppConfig.wenc in the program folder. OverrideDefaultSetting
 * then lays the user's node from UAppConfig.wenc, in an application folder under C:\ProgramData,
 * over those defaults. GetSerialization writes this user's EmailSetup back into that shared file,
 * replacing or adding only this user's node and keeping the other users' nodes. Every file
 * operation uses the stored key, so EncryptKey must be set before either call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Windows.Forms;

namespace CommonLibrary
{
    public class ApplicationSettings
    {
        /// <summary>
        /// Key for EncryptionTool. It stays empty until EncryptKey is set, and while it is empty
        /// the next EncryptKey assignment loads the default file.
        /// </summary>
        string m_DecryptKey;

        public ApplicationSettings()
        {
            DefaultSMTPEmail = new Email();
            m_DecryptKey = string.Empty;
        }

        /// <summary>
        /// Makes sure the application folder exists. If the per-user file is there and decrypts to
        /// non-empty text, it loads the element named User followed by the ID, such as User7 for ID
        /// 7. With no file, empty text or no such node, the defaults stay in place.
        /// </summary>
        public void OverrideDefaultSetting(int userID)
        {
            //Check to see if UAppConfig.wenc existed, if not then just leave it to the default in WAppConfig.wenc;
            string commonFolder = @"C:\ProgramData";
            if (Directory.Exists(commonFolder) == false)
            {
                Directory.CreateDirectory(commonFolder);
            }
            commonFolder = commonFolder + @"\Garranex";
            if (Directory.Exists(commonFolder) == false)
            {
                Directory.CreateDirectory(commonFolder);
            }
            //File name : UAppConfig.wenc
            string filePath = Path.Combine(commonFolder,
     "UAppConfig.wenc");
            if(File.Exists(filePath))
            {
                string sXML = EncryptionTool.DecryptToString(filePath, m_DecryptKey);
                if (string.IsNullOrEmpty(sXML) == false)
                {
                    string nodeUserID = "User" + userID;

                    //Get Configuration User Node
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(sXML);
                    XmlNode rootNode = document.DocumentElement;
                    // This XPath lookup is case-sensitive, while GetSerialization matches node
                    // names ignoring case.
                    XmlNode nodeUser = rootNode.SelectSingleNode(nodeUserID);

                    if (nodeUser != null)
                    {
                        // OuterXml is passed so that the User element becomes the root in
                        // LoadDefaultConfigurationSetting, and its setting elements are found
                        // directly under it.
                        LoadDefaultConfigurationSetting(nodeUser.OuterXml);
                    }
                }
                
            }
        }

        /// <summary>
        /// Parses the text and reads the settings from the direct children of its root element.
        /// </summary>
        public void LoadDefaultConfigurationSetting(string serialization)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(serialization);
            LoadSerialization(document.DocumentElement);
        }

        void LoadSerialization(XmlNode node)
        {
            #region SecureKey
            XmlNode childNode = node.SelectSingleNode("SecureKey");
            // SecureKey and AppConnectionURL are replaced only by non-empty text, so an empty
            // element in the user node keeps the value loaded from the default file.
            if (childNode != null && String.IsNullOrEmpty(childNode.InnerText) == false)
            {
                SecureKey = childNode.InnerText;
            }
            #endregion

            #region AppConnectionURL
            childNode = node.SelectSingleNode("AppConnectionURL");
            if (childNode != null && String.IsNullOrEmpty(childNode.InnerText) == false)
            {
                AppConnectionURL = childNode.InnerText;
            }
            #endregion
            #region Default SMTP Email
            childNode = node.SelectSingleNode("DefaultSMTPEmail");
            if (childNode != null)
            {
                // DefaultSMTPEmail is replaced whenever its element exists, even if the element
                // has none of the email children.
                DefaultSMTPEmail = LoadEmail(childNode);
            }
            #endregion
            #region Email Setup
            childNode = node.SelectSingleNode("EmailSetup");
            if (childNode != null)
            {
                // The list is rebuilt, not merged: each child of EmailSetup becomes one Email, so
                // a user node's list replaces the default list entirely.
                List<Email> emails = new List<Email>();
                foreach (XmlNode itemNode in childNode.ChildNodes)
                {
                    emails.Add(LoadEmail(itemNode));
                }
                Emails = emails;
            }
            #endregion
        }

        /// <summary>
        /// Copies each of the five fields whose element exists; missing fields keep the values new
        /// Email() gives them.
        /// </summary>
        Email LoadEmail(XmlNode oNode)
        {
            Email email = new Email();

            XmlNode childNode = oNode.SelectSingleNode("EmailAddress");
            if (childNode != null)
            {
                email.EmailAddress = childNode.InnerText;
            }
            childNode = oNode.SelectSingleNode("EmailPassword");
            if (childNode != null)
            {
                email.EmailPassword = childNode.InnerText;
            }
            childNode = oNode.SelectSingleNode("EmailServer");
            if (childNode != null)
            {
                email.EmailServer = childNode.InnerText;
            }

            childNode = oNode.SelectSingleNode("EmailName");
            if (childNode != null)
            {
                email.EmailName = childNode.InnerText;
            }
            childNode = oNode.SelectSingleNode("EmailPort");
            if (childNode != null)
            {
                // Convert.ToInt32 throws FormatException for text that is not an integer,
                // including an empty element.
                email.EmailPort = Convert.ToInt32(childNode.InnerText);
            }

            return email;
            
        }
        /// <summary>
        /// Get Serialization to file name UAppConfig.wenc
        /// </summary>
        public void GetSerialization(int userID)
        {
            #region Process File name : UAppConfig.wenc
            //Create Folder Garranex
            string commonFolder = @"C:\ProgramData";
            if (Directory.Exists(commonFolder) == false)
            {
                Directory.CreateDirectory(commonFolder);
            }
            commonFolder = commonFolder + @"\Garranex";
            if (Directory.Exists(commonFolder) == false)
            {
                Directory.CreateDirectory(commonFolder);
            }
            //File name : UAppConfig.wenc
            string filePath = Path.Combine(commonFolder,
     "UAppConfig.wenc");

            // There are three outcomes. With no file, a new file holding only this user is
            // created. With a readable file whose root has children, this user's node is replaced
            // or added and the whole file is encrypted again. With a root that has no children,
            // the file is overwritten with a new one. If decryption yields empty text, nothing is
            // written.
            string sXML = string.Empty;
            if (File.Exists(filePath) == false)
            {
                CreateNewUserConfiugrationSettings(userID, filePath);
                return;
            }
            //Decrypt Seriailzation to string
            sXML = EncryptionTool.DecryptToString(filePath, m_DecryptKey);
            if (string.IsNullOrEmpty(sXML) == false)
            {
                //Get Configuration User Node
                XmlDocument document = new XmlDocument();
                document.LoadXml(sXML);
                XmlNode rootNode = document.DocumentElement;
                if (rootNode != null && rootNode.ChildNodes != null && rootNode.ChildNodes.Count > 0)
                {
                    bool foundNode = false;
                    string userIDString = "user" + userID;
                    foreach (XmlNode userNode in rootNode.ChildNodes)
                    {
                        // Names are compared ignoring case, so an existing user7 or USER7 node is
                        // reused rather than a second node being added.
                        if (userNode.Name.ToLower() == userIDString.ToLower())
                        {
                            // The existing element is kept and only its content is replaced, so
                            // GetUserConfig is called with false to leave out the User wrapper.
                            userNode.InnerXml = GetUserConfig(userID, false);
                            foundNode = true;
                            break;
                        }
                    }
                    if (foundNode == false)
                    {
                        XmlDocument myDoc = new XmlDocument();
                        myDoc.LoadXml(GetUserConfig(userID, true));
                        XmlNode myData = myDoc.DocumentElement;
                        XmlNode appDataNode;
                        // ImportNode copies the node built in a separate XmlDocument into this
                        // document; AppendChild throws for a node that belongs to another
                        // document.
                        appDataNode = rootNode.OwnerDocument.ImportNode(
                            myData, true);
                        rootNode.AppendChild(appDataNode);
                    }
                    // The whole document, other users' nodes included, is encrypted back over the
                    // same file.
                    EncryptionTool.Encrypt(document.OuterXml, filePath, m_DecryptKey);
                    return;
                }
                else
                {
                    CreateNewUserConfiugrationSettings(userID, filePath);
                    return;
                }
            }

            #endregion

        }

        /// <summary>
        /// Writes a Configuration root containing one User node, the layout that
        /// OverrideDefaultSetting and GetSerialization read.
        /// </summary>
        void CreateNewUserConfiugrationSettings(int userID, string filePath)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter oWriter = XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());
            oWriter.WriteStartElement("Configuration");
            GetUserConfig(oWriter, userID, true);
            oWriter.WriteEndElement();
            oWriter.Flush();
            oWriter.Close();
            EncryptionTool.Encrypt(sb.ToString(), filePath, m_DecryptKey);
        }
        /// <summary>
        /// Returns the user's settings as text. With includedUserIDNode true it is a complete User
        /// element; with false it is just the EmailSetup element, for placing inside an existing
        /// one.
        /// </summary>
        public string GetUserConfig(int userID, bool includedUserIDNode)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter oWriter = XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());
            GetUserConfig(oWriter, userID, includedUserIDNode);
            oWriter.Flush();
            oWriter.Close();
            return sb.ToString();
        }
        public void GetUserConfig(XmlWriter oWriter, int userID, bool includedUserIDNode)
        {
            if (includedUserIDNode == true)
            {
                oWriter.WriteStartElement("User" + userID);
            }
            oWriter.WriteStartElement("EmailSetup", null);
            foreach (var email in Emails)
            {
                oWriter.WriteStartElement("Email", null);
                oWriter.WriteStartElement("EmailAddress", null);
                oWriter.WriteString(email.EmailAddress);
                oWriter.WriteEndElement();
                oWriter.WriteStartElement("EmailPassword", null);
                oWriter.WriteString(email.EmailPassword);
                oWriter.WriteEndElement();
                oWriter.WriteStartElement("EmailServer", null);
                oWriter.WriteString(email.EmailServer);
                oWriter.WriteEndElement();

                oWriter.WriteStartElement("EmailName", null);
                oWriter.WriteString(email.EmailName);
                oWriter.WriteEndElement();

                oWriter.WriteStartElement("EmailPort", null);
                // EmailPort is written as decimal text so that LoadEmail can read it back with
                // Convert.ToInt32.
                oWriter.WriteString(email.EmailPort.ToString());
                oWriter.WriteEndElement(); 
                // Closes the Email element; the call before it closed EmailPort.
                oWriter.WriteEndElement();
            }
            oWriter.WriteEndElement();
            if (includedUserIDNode == true)
            {
                oWriter.WriteEndElement();
            }
        }
        #region Properties

        public List<Email> Emails { get; set; }
        
        public string SecureKey { get; set; }
        public string AppConnectionURL { get; set; }
        public Email DefaultSMTPEmail { get; set; }

        #endregion Properties

        public string EncryptKey
        {
            set
            {
                // Only an assignment made while the key is still empty loads WAppConfig.wenc;
                // later assignments replace the key without reloading.
                if (string.IsNullOrEmpty(m_DecryptKey) == true)
                {
                    m_DecryptKey = value;
                    // Application.StartupPath is the folder of the running executable, so the
                    // default file is looked for beside the program.
                    string installFolder = Application.StartupPath;
                    string filePath = Path.Combine(installFolder,
             "WAppConfig.wenc");

                    if (File.Exists(filePath))
                    {
                        string sXML = EncryptionTool.DecryptToString(filePath, m_DecryptKey);
                        if (string.IsNullOrEmpty(sXML) == false)
                        {
                            LoadDefaultConfigurationSetting(sXML);
                        }
                    }
                }
                // Stored on every assignment, so later file operations use the latest key.
                m_DecryptKey = value;
            }
            get
            {
                return m_DecryptKey;
            }
        }
    }
}
