/*
 * Three social network types, with GooglePlay as zero and the default.
 */
using UnityEngine;

namespace ZendaRa {
	public enum SocialNetworkType {
		GooglePlay,
		GameCenter,
		FaceBook,
	}
}
