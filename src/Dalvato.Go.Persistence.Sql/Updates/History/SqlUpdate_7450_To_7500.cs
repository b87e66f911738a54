using App.Persistence;
using System;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_7450_To_7500 : SqlUpgradeStep
    {
        /// <summary>
        /// The test reads INFORMATION_SCHEMA.TABLES for schema dbo. The table and both indexes sit
        /// in one BEGIN/END block, so the indexes are created only with a new table. The index on
        /// (Type, Timestamp) lets rows of one Type be read in time order. The Timestamp index
        /// serves time ranges across all types.
        /// </summary>
        private const string Script =

@"IF (NOT EXISTS (SELECT * 
                 FROM INFORMATION_SCHEMA.TABLES 
                 WHERE TABLE_SCHEMA = 'dbo' 
                 AND  TABLE_NAME = 'HistoricalDataQuick'))
BEGIN
    
    CREATE TABLE [dbo].[HistoricalDataQuick](
        [ID] [int] IDENTITY(1,1) NOT NULL,
        [Timestamp] [datetime] NOT NULL,
        [Type] [smallint] NOT NULL,
        [IDLastAll] [int] NULL,
        [IDRef] [int] NOT NULL,
        [BinaryLength] [smallint] NOT NULL,
        [Data] [varbinary](max) NULL,
     
    CONSTRAINT [PK_HistoricalDataQuick] PRIMARY KEY CLUSTERED ([ID] ASC) 
    WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)
    ON [PRIMARY]) ON [PRIMARY]
       
    CREATE NONCLUSTERED INDEX [IDX_Timestamp_Quick] ON [dbo].[HistoricalDataQuick] ([Timestamp] ASC)
    WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) 
    ON [PRIMARY]
    
    CREATE NONCLUSTERED INDEX [IDX_Type_Timestamp_Quick] ON [dbo].[HistoricalDataQuick] ([Type] ASC, [Timestamp] ASC)
    WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]    

END";

        public SqlUpdate_7450_To_7500()
        {
            
        }

        public override bool Apply(SqlPersistenceManager manager)
        {
            var output = true;

            output &= DataHelper.ExecuteNonQueryWithTimeout(Script);

            return output;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(7, 4, 5, 0);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(7, 5, 0, 0);
            }
        }
    }
}
