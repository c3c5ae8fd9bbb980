/*
 * Holds a tree node's name, code, full code and two flags in private fields behind plain
 * properties, with no validation and no link to the keyed entity storage that ModuleTree uses. Its
 * flag property is spelled IsBizComponet, unlike ModuleTree's IsBizComponent.
 */
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;

namespace VALRELIO.Services.Common.Entities
{
    public class VALRELIOTree
    {
        //名称
        private string _name;
        //编码
        private string _code;
        //完整编码
        private string _fullCode;
        //是否可关联业务组件
        private bool _isBizComponet;
        //是否为系统树
        private bool _isSystem;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string FullCode
        {
            get { return _fullCode; }
            set { _fullCode = value; }
        }

        public bool IsBizComponet
        {
            get { return _isBizComponet; }
            set { _isBizComponet = value; }
        }

        public bool IsSystem
        {
            get { return _isSystem; }
            set { _isSystem = value; }
        }
    }
}
