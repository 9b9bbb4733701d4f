namespace Mellano.ControlModule.Contract
{
    /// <summary>
    /// Outcome of checking one file.
    /// </summary>
    public interface IResultOfValidation
    {
    }
}
