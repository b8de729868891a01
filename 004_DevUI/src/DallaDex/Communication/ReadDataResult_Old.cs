/*
 * Pairs the outcome of a data read, either the bytes or the exception, with the DataRequestToken
 * of the request it answers.
 */
using DallaDex.Data;
using NorleRo.Classes;

namespace DallaDex.Communication
{
    public class ReadDataResult_Old : Failable<ByteArray>
    {
        public DataRequestToken Token { get; } 

        public ReadDataResult_Old(DataRequestToken token, System.Exception ex)
            : base(ex)
        {
            Token = token;
        }

        public ReadDataResult_Old(DataRequestToken token, ByteArray result)
            : base(result)
        {
            Token = token;
        }

    }
}
