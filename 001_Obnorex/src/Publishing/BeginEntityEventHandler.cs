namespace NordaRia.Publishing
{
	/// <summary>
	/// Handler signature taking a PublishEntityEventArgs at the start of an entity.
	/// </summary>
	public delegate void BeginEntityEventHandler(object sender, PublishEntityEventArgs e);
}
