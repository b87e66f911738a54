/*
 * Decides whether the watchdog may be refreshed by tracking tokens that other code requests.
 * GetToken stamps each new token with BoxWatchDogManager.CurrentCycle and records it in a pending
 * list under a lock. MayIKickTheDog swaps that list out, merges it into the evaluated list and
 * asks each token whether it may kick. The first token that may not makes the whole check fail and
 * is remembered; when that same token is reached again on a later pass, it is reported as the
 * resurrection token.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.Watchdog;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Hardware
{
    internal sealed class BoxWatchDogHandler : IWatchdogHandler
    {
        #region Fields

        /// <summary>
        /// Guards only _tokensToBeAdded, so GetToken can run on any thread while evaluation works
        /// on its own list.
        /// </summary>
        private readonly object _tokensSynch = new object();
        /// <summary>
        /// The token that last caused a failed check; it is cleared once reported as the
        /// resurrection token.
        /// </summary>
        private BoxWatchDogToken _lastTokenOfFailure;
        /// <summary>
        /// Replaced with a fresh list on each evaluation rather than cleared, so a token added
        /// concurrently lands in either the swapped-out list or the new one.
        /// </summary>
        private List<BoxWatchDogToken> _tokensToBeAdded;
        /// <summary>
        /// Used only inside MayIKickTheDog, outside the lock; tokens stay here across calls until
        /// ShouldItBeRemoved returns true.
        /// </summary>
        private readonly List<BoxWatchDogToken> _tokensToBeEvaluated;

        #endregion

        #region Constructor

        internal BoxWatchDogHandler()
        {
            _tokensToBeAdded = new List<BoxWatchDogToken>();
            _tokensToBeEvaluated = new List<BoxWatchDogToken>();
            _lastTokenOfFailure = null;
        }

        #endregion

        #region IWatchdogHandler implementation

        public IWatchdogToken GetToken(uint durationInSeconds, string description)
        {
            lock (_tokensSynch)
            {
                Tracer.Trace(TraceScope.WatchDog, string.Format("[WatchDog] New token produced ({0}, {1}s, currentCycle:{2})",
                    description, durationInSeconds, BoxWatchDogManager.CurrentCycle));

                // The token is added before it is returned, so it takes part in the next
                // evaluation.
                var token = new BoxWatchDogToken(BoxWatchDogManager.CurrentCycle, durationInSeconds, description);
                _tokensToBeAdded.Add(token);

                return token;
            }
        }

        #endregion

        #region Other methods

        internal bool MayIKickTheDog(out IWatchdogToken tokenOfFailure, out IWatchdogToken tokenOfResurrection)
        {
            uint currentCycle = BoxWatchDogManager.CurrentCycle;
            tokenOfFailure = null;
            tokenOfResurrection = null;

            //get new tokens
            List<BoxWatchDogToken> tokensToBeAdded;
            lock (_tokensSynch)
            {
                // Swapping under the lock keeps the locked section down to two assignments.
                tokensToBeAdded = _tokensToBeAdded;
                _tokensToBeAdded = new List<BoxWatchDogToken>();
            }
            _tokensToBeEvaluated.AddRange(tokensToBeAdded);

            Tracer.Trace(TraceScope.WatchDog, string.Format("[WatchDog] Periodic token evaluation: {0} tokens.", _tokensToBeEvaluated.Count));

            // The index advances only when a token is kept; RemoveAt shifts the next token into
            // slot i.
            for (int i = 0; i < _tokensToBeEvaluated.Count;)
            {
                BoxWatchDogToken token = _tokensToBeEvaluated[i];

                if (token != null)
                {
                    //check if the token has to be removed if discarded
                    if (token.ShouldItBeRemoved())
                    {
                        Tracer.Trace(TraceScope.WatchDog, "[WatchDog] Token " + token.Description + " has been discarded => OK.");
                        _tokensToBeEvaluated.RemoveAt(i);
                    }
                    else
                    {
                        //check if the token might be kicked
                        if (!token.MayIKickTheDog(currentCycle))
                        {
                            Tracer.Trace(TraceScope.WatchDog, "[WatchDog] One failure starts the reset planning - Token " + token.Description + " has not been kicked");
                            _lastTokenOfFailure = token;
                            tokenOfFailure = token;
                            // Returns at the first failing token, so tokens after it are not
                            // evaluated on this pass and every token stays in the list for the
                            // next call.
                            return false;
                        }

                        i++;
                    }

                    //check if the token is a resurrection token
                    if (_lastTokenOfFailure != null && _lastTokenOfFailure == token)
                    {
                        Tracer.Trace(TraceScope.WatchDog, "[WatchDog] Token " + token.Description + " is the resurrection token.");
                        tokenOfResurrection = token;
                        _lastTokenOfFailure = null;
                    }
                }
            }

            // Every token was either removed or allowed to kick.
            return true;
        }

        #endregion
    }
}
