/*
 * Entity for one link: its category, display name, target, URL, image and attachment code. The
 * ModelPrefix and key attributes tell the data layer how to map the class to its table.
 */
using FangPage.Data;

namespace RallaTia.Model
{
    /// <summary>
    /// 实体类LinkInfo
    /// </summary>
    [ModelPrefix("Link")]
    public class LinkInfo
    {
        #region Model

        private int m_id;
        private int m_sortid;
        /// <summary>
        /// The string fields start as string.Empty rather than null, which is why linkadd can test
        /// a new link's attachid against the empty string.
        /// </summary>
        private string m_name=string.Empty;
        private string m_target=string.Empty;
        private string m_url=string.Empty;
        private string m_img=string.Empty;
        private string m_attachid=string.Empty;
        /// <summary>
        /// The database assigns id on insert, so a link not yet saved has an id of 0.
        /// </summary>
        [Identity(true)]
        [PrimaryKey(true)]
        public int id
        {
            set{ m_id=value;}
            get{return m_id;}
        }
        public int sortid
        {
            set{ m_sortid=value;}
            get{return m_sortid;}
        }
        public string name
        {
            set{ m_name=value;}
            get{return m_name;}
        }
        public string target
        {
            set{ m_target=value;}
            get{return m_target;}
        }
        public string url
        {
            set{ m_url=value;}
            get{return m_url;}
        }
        public string img
        {
            set{ m_img=value;}
            get{return m_img;}
        }
        public string attachid
        {
            set{ m_attachid=value;}
            get{return m_attachid;}
        }
        #endregion Model

    }
}
