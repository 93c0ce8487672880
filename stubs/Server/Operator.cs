// Part of the stand-in game server (stands in for the real gateway and its backends on 127.0.0.1):
// the operator's console commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using KLP;

using P = bridetia.klp.protocol;
using G2C = bridetia.klp.protocol.user_gateway_to_client;

namespace Server
{
    /// <summary>
    /// Console commands: notice (the operator notice to every session), kick (a logout as when
    /// the same user logs in elsewhere), money (sets a user's chips and tells the client),
    /// missions (clears or gives again a user's missions of the day), account (prints one) and
    /// safeend (ends a user's safe period).
    /// USER is a user key as "sessions" lists it, or "#" and a session number.
    /// </summary>
    public class Operator : IServerModule
    {
        private GameServer server;

        public void Start(GameServer server)
        {
            this.server = server;
            server.RegisterCommand("notice", "TYPE [TEXT]: operator notice to everyone: TYPE 111 notice, 333 inspection soon, 555 inspection now, 0 restart; TEXT may hold '$' between its start and end lines", Notice);
            server.RegisterCommand("kick", "USER: logs the user out as a login elsewhere does (DUPLICATED)", Kick);
            server.RegisterCommand("money", "USER N: sets the user's chips in hand", Money);
            server.RegisterCommand("missions", "USER clear|reset: takes away or gives again the user's missions of the day", Missions);
            server.RegisterCommand("account", "USER: prints the user's account", PrintAccount);
            server.RegisterCommand("safeend", "USER: ends the user's safe period, and the class bought with it, now", SafeEnd);
        }

        public void Stop()
        {
        }

        /// <summary>
        /// The logged-in sessions of a user key, or the session "#N".
        /// </summary>
        private List<Session> SessionsOf(string user)
        {
            return server.Sessions.Where(s => s.IsLoggedIn && (s.UserKey == user || "#" + s.Id == user)).ToList();
        }

        /// <summary>
        /// The account of a user key, or of the user on session "#N" (made if that user has none
        /// yet).
        /// </summary>
        private Account AccountOf(string user, TextWriter output)
        {
            Session session = SessionsOf(user).FirstOrDefault();
            Account account = session != null ? server.Accounts().Get(session) : server.Accounts().Find(user);
            if (account == null)
            {
                output.WriteLine("  no account for " + user);
            }
            return account;
        }

        /// <summary>
        /// Sends NtfNotice "TYPE$TEXT" (Sequence.OnNoticeNtf splits it at '$': the type, then the
        /// start and end lines) to every logged-in session.
        /// </summary>
        public void Notice(string[] args, TextWriter output)
        {
            int type;
            if (args.Length < 1 || !int.TryParse(args[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out type))
            {
                output.WriteLine("  usage: notice TYPE [TEXT]");
                return;
            }
            string text = string.Join(" ", args.Skip(1));
            G2C.NtfNotice notice = new G2C.NtfNotice();
            notice.Notice_message = text.Length > 0 ? type + "$" + text : type.ToString(CultureInfo.InvariantCulture);

            int sent = 0;
            foreach (Session session in server.Sessions.Where(s => s.IsLoggedIn))
            {
                session.Send(P.MessageCategory.kUserGatewayToClient, (short)G2C.MessageType.kNtfNotice, notice);
                sent++;
            }
            output.WriteLine("  notice \"" + notice.Notice_message + "\" sent to " + sent + " session(s)");
        }

        /// <summary>
        /// NtfLogout DUPLICATED, then the connection closed, as the gateway does to a session
        /// whose user logged in elsewhere.
        /// </summary>
        public void Kick(string[] args, TextWriter output)
        {
            if (args.Length < 1)
            {
                output.WriteLine("  usage: kick USER");
                return;
            }
            List<Session> sessions = SessionsOf(args[0]);
            foreach (Session session in sessions)
            {
                G2C.credentials.NtfLogout logout = new G2C.credentials.NtfLogout();
                logout.Reason = (int)RemoveUserReason.DUPLICATED;
                session.Send(P.MessageCategory.kUserGatewayToClient, (short)G2C.MessageType.kNtfLogout, logout);
                session.Close();
            }
            output.WriteLine("  kicked " + sessions.Count + " session(s) of " + args[0]);
        }

        /// <summary>
        /// Sets the chips in hand and pushes them to the user's sessions (the "RefreshMoney"
        /// contents notification, which SequenceLobby applies), and to the room a session is in.
        /// </summary>
        public void Money(string[] args, TextWriter output)
        {
            long money;
            if (args.Length < 2 || !long.TryParse(args[1].Replace(",", string.Empty), NumberStyles.Integer, CultureInfo.InvariantCulture, out money) || money < 0)
            {
                output.WriteLine("  usage: money USER N");
                return;
            }
            Account account = AccountOf(args[0], output);
            if (account == null)
            {
                return;
            }
            long now;
            lock (account.Sync)
            {
                account.Money = money;
                now = account.Money;
            }

            JsonObject param = new JsonObject();
            param["cmoney"] = now;
            JsonObject ntf = new JsonObject();
            ntf["cmd"] = "RefreshMoney";
            ntf["param"] = param;
            foreach (Session session in SessionsOf(account.UserKey))
            {
                session.SendContentsNtf(ContentsReply.Json(ntf));
                RoomServer.SendMoney(session);
            }
            output.WriteLine("  " + account.UserKey + " money = " + now);
        }

        public void Missions(string[] args, TextWriter output)
        {
            if (args.Length < 2 || (args[1] != "clear" && args[1] != "reset"))
            {
                output.WriteLine("  usage: missions USER clear|reset");
                return;
            }
            Account account = AccountOf(args[0], output);
            if (account == null)
            {
                return;
            }
            if (args[1] == "clear")
            {
                account.ClearMissions();
            }
            else
            {
                account.ResetMissions();
            }
            output.WriteLine("  " + account.UserKey + " missions today: " + account.TodayMissions().Count);
        }

        public void SafeEnd(string[] args, TextWriter output)
        {
            if (args.Length < 1)
            {
                output.WriteLine("  usage: safeend USER");
                return;
            }
            Account account = AccountOf(args[0], output);
            if (account == null)
            {
                return;
            }
            lock (account.Sync)
            {
                account.SafeEndDate = DateTime.Now;
            }
            output.WriteLine("  " + account.UserKey + " safe period ended");
        }

        public void PrintAccount(string[] args, TextWriter output)
        {
            if (args.Length < 1)
            {
                output.WriteLine("  usage: account USER");
                return;
            }
            Account account = AccountOf(args[0], output);
            if (account == null)
            {
                return;
            }
            lock (account.Sync)
            {
                account.RemoveExpired();
                output.WriteLine("  " + account.UserKey + " usn " + account.Usn + ": money " + account.Money + ", safe " + account.SafeMoney + "/" + account.SafeLimit +
                    ", limit " + account.LimitMoney + ", class " + account.UserClass + ", vip " + account.VipGradeNumber + " (" + account.BetPoint + " points)" +
                    ", refills left " + account.RefillsLeft + ", messages " + account.Messages.Count + ", gifts " + account.Gifts.Count +
                    ", missions " + account.TodayMissions().Count + ", baccarat rounds " + account.Baccarat.TotalPlays);
            }
        }
    }
}
