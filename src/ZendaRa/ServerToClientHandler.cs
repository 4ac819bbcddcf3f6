/*
 * Handler taking untyped data, so each receiver must cast it itself.
 */
namespace ZendaRa {
	public delegate void ServerToClientHandler(object data);
}
