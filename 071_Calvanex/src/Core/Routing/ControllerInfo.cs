using System;

namespace Calvanex.Core.Routing
{
    public class ControllerInfo
    {
        /// <summary>
        /// The name comes from CalvanexArea.GetControllerNameByType. The other constructor takes the
        /// name as given.
        /// </summary>
        public ControllerInfo(Type type)
        {
            Name = CalvanexArea.GetControllerNameByType(type);
            Type = type;
        }

        public ControllerInfo(string name, Type type)
        {
            Name = name;
            Type = type;
        }

        public string Name
        {
            get;
            private set;
        }

        public Type Type
        {
            get;
            private set;
        }
    }
}
