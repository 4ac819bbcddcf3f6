/*
 * Two kinds, Exception and Disconnect, with Exception as zero and the default.
 */
namespace ZendaRa {
	public enum DisType {
		Exception,
		Disconnect,
	}
}
