/*
 * Supplies fixed values for two global localization parameters, WINNER and NUM PLAYERS, and
 * returns null for any other name.
 */
namespace I2.Loc
{
    public class GlobalParametersExample : RegisterGlobalParameters
    {
        public override string GetParameterValue(string ParamName)
        {
            if (ParamName == "WINNER")
                return "Sam";
            if (ParamName == "NUM PLAYERS")
                return "5";
            return null;
        }
    }
}
