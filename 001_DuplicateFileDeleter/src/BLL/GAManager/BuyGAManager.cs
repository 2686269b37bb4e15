/*
 * Keeps one process-wide GACoreFunc value, which starts as Duplicate and is changed through
 * GACoreFuncType, and turns it into a name suffix. GetSourceCoreFuncName and GetFuncName both read
 * that same static field, so a value set anywhere applies to every later call.
 */
using DuplicateFileDeleter.Common.GA;
using System.Management;
using DuplicateFileDeleter.Enums.GA;

namespace DuplicateFileDeleter.BLL.GAManager
{
    public class BuyGAManager
    {
        static GACoreFunc _gaCoreFuncType = GACoreFunc.Duplicate;

        public static GACoreFunc GACoreFuncType
        {
            get { return _gaCoreFuncType; }
            set { _gaCoreFuncType = value; }
        }


        /// <summary>
        /// 当执行完搜索操作的时候执行该GA事件:ShowBuy + {gaShowBuyType}_{Function}
        /// </summary>
        public static void SendShowBuyGA(ShowBuyType buyType, GACoreFunc gACoreFunc = GACoreFunc.None)
        {
          
        }

        /// <summary>
        /// 获取Function
        /// </summary>
        /// <returns></returns>
        public static string GetFuncName()
        {
        
            // A value whose underlying number is 0 gives an empty string, and any other gives an
            // underscore before the member name: Duplicate yields "_Duplicate" if its number is
            // not 0.
            var titleFuncName = (((int)GetSourceCoreFuncName()) == 0) ? string.Empty : "_" + GetSourceCoreFuncName().ToString();

            return titleFuncName;
        }

      
        /// <summary>
        ///  跳转到购买页面
        /// </summary>
        public static void SendGoToBuyGA(ClickBuyFormType clickBuyFormType, GACoreFunc gACoreFunc = GACoreFunc.None, BuyJumpType buyJump = BuyJumpType.None)
        {
     
        }

   
        //获取来源模块
        public static GACoreFunc GetSourceCoreFuncName()
        {
            return _gaCoreFuncType;
        }
    }
}
