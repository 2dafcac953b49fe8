namespace UIP.Feature
{
	/// <summary>
    /// Interface used to represent the Expression
	/// </summary>
	public interface IExpression
	{
		/// <summary>
		/// Evaluate the expression.
		/// </summary>
		/// <param name="expression">Expression must be a valid string expression.</param>
		bool Evaluate (string expression);
	}
}
