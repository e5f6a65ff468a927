/*
 * Payload for OPERATE_VALUE: an amount added to a counter and the counter it targets. The
 * one-argument constructor targets the dig counter.
 */
using UnityEngine;

namespace Dig
{
    public class OperateValuePara : UnityEngine.Object
    {
        public int operateValue;
        public OperateValueCategory category;

        public OperateValuePara(int _operateValue)
        {
            operateValue = _operateValue;
            category = OperateValueCategory.Dig;
        }

        public OperateValuePara(int _operateValue, OperateValueCategory _category)
        {
            operateValue = _operateValue;
            category = _category;
        }
    }
}
