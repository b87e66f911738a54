using App.Persistence;
using System;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_7100_To_7200 : SqlUpgradeStep
    {
        public SqlUpdate_7100_To_7200()
        {
            
        }

        public override bool Apply(SqlPersistenceManager manager)
        {
            var output = true;

            // recreate sequential data table
            output &= DataHelper.ExecuteNonQueryWithTimeout(
@"IF OBJECT_ID('[dbo].[SequentialData]', 'U') IS NOT NULL DROP TABLE [dbo].[SequentialData]");
            // Runs after the drop, so every row the table held before this step is lost. The
            // columns match those that SqlUpdate_7400_To_7450 creates when the table is missing.
            output &= DataHelper.ExecuteNonQueryWithTimeout(
@"CREATE TABLE [dbo].[SequentialData](
    [ID] [bigint] IDENTITY(1,1) NOT NULL,
    [Timestamp] [datetime] NOT NULL,
    [InterfaceID] [int] NOT NULL,
    [Address] [int] NOT NULL,
    [AddressHigh] [int] NOT NULL,
    [AddressLow] [int] NOT NULL,
    [ResourceId] [ntext] NOT NULL,
    [Name] [ntext] NOT NULL,
    [Value] [float] NULL,
    CONSTRAINT [PK_SequentialData] PRIMARY KEY CLUSTERED ([ID] ASC) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]");
            // This nonclustered index covers Timestamp alone, apart from the clustered ID key, so
            // rows can be found by time.
            output &= DataHelper.ExecuteNonQueryWithTimeout(
@"CREATE NONCLUSTERED INDEX [IDX_Timestamp] ON [dbo].[SequentialData] 
([Timestamp] ASC)
WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]");

            return output;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(7, 1, 0, 0);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(7, 2, 0, 0);
            }
        }
    }
}
