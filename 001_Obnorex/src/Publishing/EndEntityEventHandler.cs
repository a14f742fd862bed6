namespace NordaRia.Publishing
{
	/// <summary>
	/// Handler signature taking a PublishEntityEventArgs at the end of an entity.
	/// </summary>
	public delegate void EndEntityEventHandler(object sender, PublishEntityEventArgs e);
}
