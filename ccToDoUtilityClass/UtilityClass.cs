using System.Collections.Generic;

namespace ccToDoUtilityClass
{
    public class UtilityClass
    {
        /// <summary>
        /// The store keeps the tags of a task or a day comma-separated. Each entry is trimmed;
        /// empty entries are kept for the callers to skip.
        /// </summary>
        public List<string> GetTagListFromString(string tags)
        {
            List<string> tagList = new List<string>();
            if (tags != null)
            {
                foreach (string tag in tags.Split(','))
                    tagList.Add(tag.Trim());
            }
            return tagList;
        }
    }
}
