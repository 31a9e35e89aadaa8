/*
 * Object stored in TreeNode.Tag that pairs a map layer handle with the layer name. Form1 builds
 * one with handle -1 as a lookup key for its duplicate check, and ShpTag extends it for loaded
 * layers.
 */
namespace MellaRix
{
    public class NodeTag
    {
        protected int handler;  //AxMap中でレイヤーを特定するための整数
        protected string tag;   //TreeNode.Tag用インスタンス変数　レイヤーの名前が入る

        public int IntHandler {
            get
            {
                return handler;
            }
            set
            {
                handler = value;
            }
        }

        public string TagName
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }
        // 上記のか変数を初期化する為のコンストラク
           public NodeTag(int IntHandler, string TagName)
            {
                handler = IntHandler;
                tag = TagName;
            }
 
    }
}
