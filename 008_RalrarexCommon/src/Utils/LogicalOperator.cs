/*
 * Choice between two logical operators, And and Or.
 */
namespace Ralrarex.Common.Utils
{
    public enum LogicalOperator
    {
        And,
        Or
    }
}
