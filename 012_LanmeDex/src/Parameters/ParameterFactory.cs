/*
 * Builds Parameter objects fluently. AddValueDefinition pairs a ParameterDefinition with a value
 * definition and returns a ParameterValueStub, which may be given a description. One of the access
 * methods then turns the stub into a Parameter. The stub only holds state between those steps, and
 * CreateParameter copies its definition, value and description into the new Parameter.
 */
using LanmeDex.DataTypes;
using LanmeDex.Types;

namespace LanmeDex.Parameters
{
    static class ParameterAccessFactoryExtensions
    {
        public static Parameter Access(this ParameterValueStub self, bool write, bool userAccess)
        {
            // UserWrite is set only when both flags are true, so of the four helpers below only
            // AccessUserWrite produces it.
            var accessDefinition = new ParameterAccessDefinition { Write = write, IsUserParam = userAccess, UserWrite = write & userAccess};
            return self.CreateParameter(accessDefinition);
        }

        public static Parameter AccessFactoryWrite(this ParameterValueStub self) => self.Access(true, false);
        public static Parameter AccessUserWrite(this ParameterValueStub self) => self.Access(true, true);
        public static Parameter AccessUserRunTime(this ParameterValueStub self) => self.Access(false, true);
        public static Parameter AccessRunTime(this ParameterValueStub self) => self.Access(false, false);
    }

    public static class ParameterFactoryExtensions
    {
        public static Parameter CreateParameter(this ParameterValueStub self, ParameterAccessDefinition accessDefinition)
            => new Parameter(self.Definition, self.Value, accessDefinition) { Description = self.Description };
        /// <summary>
        /// Returns the same stub so the call can sit between AddValueDefinition and an access
        /// method; CreateParameter later copies the description set here.
        /// </summary>
        public static ParameterValueStub Description(this ParameterValueStub self, string Description)
        {
            self.Description = Description;
            return self; 
        }

        public static Parameter Description(this Parameter self, string Description)
        {
            self.Description = Description;
            return self; 
        }


        public static ParameterValueStub AddValueDefinition(this ParameterDefinition self, ParameterValueDefinition valueDefinition)
            => new ParameterValueStub(self, valueDefinition);
    }

    public class ParameterValueStub
    {
        public string Description { get; internal set; }
        public ParameterDefinition Definition { get; }
        public ParameterValueDefinition Value { get; }
        public ParameterValueStub(ParameterDefinition definition, ParameterValueDefinition value)
        {
            this.Definition = definition;
            this.Value = value;
        }
    }
}
