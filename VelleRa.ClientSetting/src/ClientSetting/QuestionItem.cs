using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
    [Serializable]
    public class QuestionItem : QuestionItemBase
    {
        public QuestionItem()
        {
        }

        public QuestionItem(IXmlDocument document) : base(document)
        {
        }

        public QuestionItem(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
    }
}
