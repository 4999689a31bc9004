/*
 * Keeps error-handling state (a remote exception logger, an error message, an event aggregator and
 * two flags) together with a static lookup, ResolveCode, that turns one integer into another fixed
 * integer.
 */
using System.Security;
using RalnoVan;
using RalnoVan.ExceptionHandling;
using RalnoVan.Infrastructure.Events;
using RalnoVan.Infrastructure.Windows;
using RalnoVan.ReportBuilder.Interfaces;
using RalnoVan.Resources;
using RalnoVan.UnilyticsLogger;
using RalnoVan.UnilyticsLogger.Windows;

namespace Chanalyzer
{
	public class ChanalyzerExceptionHandler
	{
		internal RemoteExceptionLogger _remoteExceptionLogger;

		private string _errorMessage;

		private IEventAggregator _eventAggregator;

		private bool _errorHandled;

		public bool ItsErrorOccurredFlag
		{
			get;
			// Only code inside this class can set the flag, while any caller can read it.
			private set;
		}

		/// <summary>
		/// The result depends only on the argument, because the method reads no fields and each
		/// branch returns a value built from constants.
		/// </summary>
		internal static int ResolveCode(int value)
		{
			int x = value;
			// One input value skips the switch and gets the value computed at the end.
			if (x != ~-1425 >> 4)
			{
				// The switch key is the input minus a constant offset, so each case label is that
				// difference rather than the raw input, and any difference not listed goes to the
				// default branch.
				switch (x - unchecked((-(-337463037 - 353331792) - 416186005 >> 3) - 34326009))
				{
				case 0:
					return unchecked(-(568612590 ^ 568612576)) >> 1 << 5 >> 4;
				case 3:
					return unchecked(-(~379323331 ^ -379323343));
				case 4:
					return unchecked(-(-40711477 + -540453973) + -581165465);
				case 8:
					return ~unchecked((-1023637003 ^ -603451592) + -519341753);
				case 10:
					return unchecked((-(-238080184) ^ 316502034) + -485335263);
				case 11:
					return unchecked(-(-236954404)) ^ -236954378;
				case 12:
					return unchecked((-261171639 << 1) - -522343273);
				case 13:
					return unchecked(-(316527619)) ^ 316527620;
				case 14:
					return unchecked((-637827756 ^ 272338207) - 63549739 + 435915979 - -537795589);
				case 18:
					return unchecked(-(467586139 + -461386332) + 6199781);
				case 21:
					return unchecked(-((-210111674 ^ -196896480) + -121268814));
				case 23:
					return unchecked((-(1013465582 ^ 149386757) ^ -586995183) - 376693271);
				case 24:
					return unchecked(-(481500572 + -175798884 - 305701633));
				default:
					return (549817595 ^ -549817597) >> 3;
				}
			}
			return unchecked(-(56)) << 6 >> 6;
		}
	}
}
