namespace NordaRia.Publishing
{
	/// <summary>
	/// Handler signature taking the sender and a BeginAggregationEventArgs payload.
	/// </summary>
	public delegate void BeginAggregationEventHandler(object sender, BeginAggregationEventArgs e);
}
