using System;
using System.Collections.Generic;

namespace VelleRa.ClientSetting
{
    [Serializable]
    public abstract class QuestionItemCollectionBase : List<QuestionItem>
    {
        protected QuestionItemCollectionBase()
        {
        }
    }
}
