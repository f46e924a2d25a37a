/// <summary>
/// Turns uint values and date format codes into strings or report writers.
/// </summary>
internal interface IValueResolver
{
    string Resolve(uint value);

    string Format(uint value);

    IReportWriter Resolve(DateFormatCode code);

    string Describe(DateFormatCode code);
}
